/*
 * Shows the food only during hours 5 and 12, and only until it is eaten. Outside those hours it
 * hides the food and clears the eaten flag, so eating at 12:10 keeps it hidden until 13:00 resets
 * it for the next meal.
 */
using UnityEngine;

public class FoodControl : MonoBehaviour
{
    public GameObject food;
    public bool _isEating = false;

	// Use this for initialization
	void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
        if (WorldTimer.WorldDate.hour == 5 || WorldTimer.WorldDate.hour == 12)
        {
            if(!_isEating)
            {
                food.SetActive(true);
            }
        }
        else
        {
            food.SetActive(false);
            _isEating = false;
        }
	}
}

/*
 * Replaces the string of the Text component on this object with the given value.
 */
using UnityEngine;
using UnityEngine.UI;

public class updateText : MonoBehaviour
{
    void Start()
    {
    }

    public void changeText(string value)
    {
        gameObject.GetComponent<Text>().text = value;
    }
}

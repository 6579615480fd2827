/*
 * Adds a click listener to this object's Button that sets Time.timeScale to 2, doubling Unity's
 * game time.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_SpeedUp : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Button btn = GetComponent<Button>();
        btn.onClick.AddListener(OnClick);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnClick()
    {
        Time.timeScale = 2;
    }
}

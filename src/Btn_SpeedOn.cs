/*
 * Adds a click listener to this object's Button that sets Unity's Time.timeScale to 1, normal
 * speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_SpeedOn : MonoBehaviour {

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
        Time.timeScale = 1;
    }
}

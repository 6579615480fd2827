/*
 * Starts the main menu background music at the configured game BGM volume when the menu scene
 * starts.
 */
using UnityEngine;

public class MainMenuGM : MonoBehaviour {

	// Use this for initialization
	void Start () {
        //播放BGM;
        AudioCtrl.Instance.PlayBGM(AudioVolume.Instance.Str_StartBGM, AudioVolume.Instance.GameBGM);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}

/*
 * Plays the bird effect when this object starts and stops it by name when the object is destroyed.
 * Both calls are skipped when no object named Audio exists.
 */
using UnityEngine;

public class HousingOutsideAudio : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (GameObject.Find("Audio"))
        {
            AudioCtrl.Instance.PlayEffect(AudioVolume.Instance.Str_Bird, AudioVolume.Instance.BirdVolume, false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnDestroy()
    {
        if (GameObject.Find("Audio"))
        {
            AudioCtrl.Instance.StopAudio(AudioVolume.Instance.Str_Bird);
        }
    }
}

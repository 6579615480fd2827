using UnityEngine;
using UnityEngine.UI;

public class GameSpeed : MonoBehaviour {


    public Button Btn_Pause;
    public Button Btn_General;
    public Button Btn_SpeedUp;
    // Use this for initialization
    void Start () {
	}
    void Update()
    {
        if (Input.GetKey(KeyCode.Y))
        {
            Pause();
        }
        if (Input.GetKey(KeyCode.U))
        {
            General();
        }
        if (Input.GetKey(KeyCode.I))
        {
            SpeedUp();
        }
    }
    void Pause()
    {
        // timeScale 0 stops deltaTime-driven code, and both other methods put it back to 1.
        Time.timeScale = 0;
    }
    void General()
    {
        Time.timeScale = 1;
        WorldTimer.GameSpeed = WorldTimer.Instance.PublicGameSpeed;
    }
    void SpeedUp()
    {
        Time.timeScale = 1;
        WorldTimer.GameSpeed = 120;
    }
}

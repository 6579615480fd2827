/*
 * Button that cycles game speed through three steps and spins two dial hands to match. Each click
 * moves from step 0 to 1 to 2 and back to 0, setting WorldTimer.GameSpeed to 40, 100, then
 * WorldTimer's public speed, while speedNomal jumps straight to step 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedUp : MonoBehaviour {


    public static SpeedUp Instance;
    public Button Btn_Glasses;
    public GameObject point1;
    public GameObject point2;

    private int nowSpeed;
    private float pointSpeed_1=6;
    private float pointSpeed_2=3;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }
    void Start () {
        nowSpeed = 0;
        Btn_Glasses.onClick.AddListener(ChangeSpeed);
        
	}
	
	// Update is called once per frame
	void Update () {
        // The hands stay still while GameSpeed is 0.
        if (WorldTimer.GameSpeed == 0)
        {
            return;
        }
        // Rotates about the z axis by pointSpeed degrees each frame: 6 and 3 at step 0, 18 and 9
        // at step 2, so point1 turns twice as fast as point2.
        point1.transform.Rotate(new Vector3(0, 0, 360), pointSpeed_1);
        point2.transform.Rotate(new Vector3(0, 0, 360), pointSpeed_2);
    }

    void ChangeSpeed()
    {
        if (nowSpeed == 0)
        {
            // Each step also sets timeScale to 1, clearing any pause.
            Time.timeScale = 1;
            WorldTimer.GameSpeed = 40;
            nowSpeed = 1;
            pointSpeed_1 = 12;
            pointSpeed_2 = 6;
        }
        else if(nowSpeed==1)
        {
            Time.timeScale = 1;
            WorldTimer.GameSpeed = 100;
            nowSpeed = 2;
            pointSpeed_1 = 18;
            pointSpeed_2 = 9;
        }
        else if (nowSpeed == 2)
        {
            Time.timeScale = 1;
            WorldTimer.GameSpeed = WorldTimer.Instance.PublicGameSpeed;
            nowSpeed = 0;
            pointSpeed_1 = 6;
            pointSpeed_2 = 3;
        }
    }
    public void speedNomal()
    {
        Time.timeScale = 1;
        WorldTimer.GameSpeed = WorldTimer.Instance.PublicGameSpeed;
        nowSpeed = 0;
        pointSpeed_1 = 6;
        pointSpeed_2 = 3;
    }
}

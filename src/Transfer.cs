/*
 * Screen fade that sets a black Image's alpha from StartFade and the elapsed time each frame, then
 * destroys itself after transferTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Transfer : MonoBehaviour
{
    private float timer;
    private bool isStart;
    private Image fadeImage;
    
    [Header("值变化区间")]
    [Tooltip("开始的值")]
    public int StartFade;
    [Tooltip("结束的值")]
    public int EndFade;
    [Header("特效持续时间")]
    public float transferTime=1f;

    // Start is called before the first frame update
    void Start()
    {
        fadeImage = this.GetComponent<Image>();
        isStart = true;
    }

    // Update is called once per frame
    void Update()
    {
        Effect();
    }

    void Effect ()
    {
        if (isStart)
        {
            timer += Time.deltaTime;
            if (timer <= transferTime)
            {
                // Alpha is |StartFade - timer/transferTime|: with StartFade 1 and transferTime 1,
                // timer 0.25 gives 0.75 and the image fades out, while StartFade 0 makes it fade
                // in from 0 to 1.
                fadeImage.color = new Color(0, 0, 0, Mathf.Abs(StartFade - timer / transferTime));
            }
            else
            {
                timer = 0;
                isStart = false;
                Destroy(this.gameObject);
            }
        }
    }
}

/*
 * Plays one-time narration clips. Each frame, Update checks the scene number and world time.
 * playBubByCall handles ids raised from outside and adds conditions on position and on which
 * narrations this component has already played. A narration plays only while BubInfo reports 0 for
 * its id, and updateValue then marks it so later frames skip it. After each clip,
 * SpeedUp.speedNomal is called.
 */
using UnityEngine;

public class Bub : MonoBehaviour
{
    public static Bub _instance;
    /// <summary>
    /// Set per scene in the inspector; the conditions here use 0, 1 and 2.
    /// </summary>
    public int senceID = 0;

    private int hour;
    private int min;
    private int second;
    /// <summary>
    /// These flags start false on each new component and record what this instance played,
    /// alongside BubInfo's per-id state.
    /// </summary>
    private bool Bub06IsPlay = false;

    private bool Bub07_1IsPlay  = false;
    private bool Bub07_2IsPlay  = false;
    private bool Bub07_3IsPlay  = false;
    private bool Bub07_4IsPlay  = false;

    private bool Bub08_1Isplay  = false;
    private bool Bub08_2IsPlay  = false;

    private void Awake()
    {
        _instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        playBubByTime();
    }

    private void playBubByTime()
    {

        //旁白1:旁白文案：“啊！我的豆子！”
        if (senceID == 0 && WorldTimer.WorldDate.hour == 6)
        {
            // The hour-6 condition holds for every frame of that game hour, so this gate is what
            // limits the clip to one play.
            int pd = BubInfo._instance.getBubIsplayById(1);
            if (pd == 0)
            {
                AudioCtrl.Instance.PlayEffect(AudioVolume.Instance.Bub_01,AudioVolume.Instance.ButtonDownVolume, false);
                BubInfo._instance.updateValue(1);
                SpeedUp.Instance.speedNomal();
            }
        }

        //旁白2:黎明前的旁白小矮子老头.
        if (senceID == 0 && WorldTimer.WorldDate.hour == 6 && WorldTimer.WorldDate.minute == 4)
        {
            // Same hour as narration 1, but only at minute 4, so both can play on one morning.
            int pd = BubInfo._instance.getBubIsplayById(2);
            if (pd == 0)
            {
                AudioCtrl.Instance.PlayEffect(AudioVolume.Instance.Bub_02, AudioVolume.Instance.ButtonDownVolume, false);
                BubInfo._instance.updateValue(2);
                SpeedUp.Instance.speedNomal();
            }
        }
        //旁白3 室内打雷时候的旁白
        if (senceID == 1)
        {
            // There is no time condition, so this plays on the first frame that scene 1 runs.
            int pd = BubInfo._instance.getBubIsplayById(3);
            if (pd == 0)
            {
                AudioCtrl.Instance.PlayEffect(AudioVolume.Instance.Bub_03, AudioVolume.Instance.ButtonDownVolume, false);
                BubInfo._instance.updateValue(3);
                SpeedUp.Instance.speedNomal();
            }
        }
        //旁白4 小矮子老头的风车
        if (senceID == 1 && WorldTimer.WorldDate.hour == 8)
        {
            int pd = BubInfo._instance.getBubIsplayById(4);
            if (pd == 0)
            {
                AudioCtrl.Instance.PlayEffect(AudioVolume.Instance.Bub_04, AudioVolume.Instance.ButtonDownVolume, false);
                BubInfo._instance.updateValue(4);
                SpeedUp.Instance.speedNomal();
            }
        }
        //旁白5 找材料的时间中午12点
        if (senceID == 1 && WorldTimer.WorldDate.hour == 12)
        {
            int pd = BubInfo._instance.getBubIsplayById(5);
            if (pd == 0)
            {
                AudioCtrl.Instance.PlayEffect(AudioVolume.Instance.Bub_05, AudioVolume.Instance.ButtonDownVolume, false);
                BubInfo._instance.updateValue(5);
                SpeedUp.Instance.speedNomal();
            }
        }
        //旁白9  没有豆子的播放.
        if (senceID == 0 && WorldTimer.WorldDate.hour == 13 && WorldTimer.WorldDate.minute == 30)
        {
            int pd = BubInfo._instance.getBubIsplayById(9);
            if (pd == 0)
            {
                AudioCtrl.Instance.PlayEffect(AudioVolume.Instance.Bub_09, AudioVolume.Instance.ButtonDownVolume, false);
                BubInfo._instance.updateValue(9);
                SpeedUp.Instance.speedNomal();
                // This also sets the flag that 701 and 702 require.
                Bub06IsPlay = true;
            }
        }
        //旁白6 中午12点之后到后院进行的旁白.
        if (senceID == 2 && WorldTimer.WorldDate.hour == 12)
        {
            int pd = BubInfo._instance.getBubIsplayById(6);
            if (pd == 0)
            {
                AudioCtrl.Instance.PlayEffect(AudioVolume.Instance.Bub_06, AudioVolume.Instance.ButtonDownVolume, false);
                BubInfo._instance.updateValue(6);
                SpeedUp.Instance.speedNomal();
            }
            // Set outside the gate, so any frame in scene 2 during hour 12 enables 701 and 702,
            // even after narration 6 has already played.
            Bub06IsPlay = true;
        }
       
        //旁白10 
        if (senceID == 2 && WorldTimer.WorldDate.hour >= 13 && (WorldTimer.WorldDate.hour > 13 || WorldTimer.WorldDate.minute >= 30) && WorldTimer.WorldDate.hour <= 14)
        {
            int pd = BubInfo._instance.getBubIsplayById(10);
            if (pd == 0)
            {
                AudioCtrl.Instance.PlayEffect(AudioVolume.Instance.Bub_10, AudioVolume.Instance.ButtonDownVolume, false);
                BubInfo._instance.updateValue(10);
                SpeedUp.Instance.speedNomal();
            }
        }
    }
    public void playBubByCall(int id)
    {
        //找到老流浪狗.
        if (id == 701)
        {
            int pd = BubInfo._instance.getBubIsplayById(701);
            // Plays only if 702 has not played here, so 701 and 702 exclude each other.
            if (senceID == 2 && Bub06IsPlay == true && pd == 0 && Bub07_2IsPlay == false)
            {

                    AudioCtrl.Instance.PlayEffect(AudioVolume.Instance.Bub_07, AudioVolume.Instance.ButtonDownVolume, false);
                    BubInfo._instance.updateValue(701);
                    SpeedUp.Instance.speedNomal();
                    Bub07_1IsPlay = true;
            }
        }
        if (id == 702)
        {
            int pd = BubInfo._instance.getBubIsplayById(702);
            if (senceID == 2 && Bub07_1IsPlay == false && pd == 0 && Bub06IsPlay == true)
            {
                //旁白有播放过 药水才能播放.
                if (this.transform.position.x >= -15.50)
                {
                    AudioCtrl.Instance.PlayEffect(AudioVolume.Instance.Bub_07_2, AudioVolume.Instance.ButtonDownVolume, false);
                    BubInfo._instance.updateValue(702);
                    SpeedUp.Instance.speedNomal();
                    Bub07_2IsPlay = true;
                }
            }
        }
        if (id == 703)
        {
            int pd = BubInfo._instance.getBubIsplayById(703);
            // 703 and 704 both need 702 to have played, and each is blocked once the other has
            // played.
            if (senceID == 2 && Bub07_2IsPlay == true && pd == 0 && Bub07_4IsPlay == false)
            {
                AudioCtrl.Instance.PlayEffect(AudioVolume.Instance.Bub_07_3, AudioVolume.Instance.ButtonDownVolume, false);
                BubInfo._instance.updateValue(703);
                SpeedUp.Instance.speedNomal();
                Bub07_3IsPlay = true;
            }
        }
        if (id == 704)
        {
            int pd = BubInfo._instance.getBubIsplayById(704);
            if (senceID == 2 && Bub07_2IsPlay == true && pd == 0 && Bub07_3IsPlay == false)
            {
                AudioCtrl.Instance.PlayEffect(AudioVolume.Instance.Bub_07_4, AudioVolume.Instance.ButtonDownVolume, false);
                BubInfo._instance.updateValue(704);
                SpeedUp.Instance.speedNomal();
                Bub07_4IsPlay = true;
                // Only 704 also adds item 1002 to the bag.
                BagReservoir._instance.GetNewGoods(1002);
            }
        }
        //找到风车材料
        if (id == 801)
        {
            int pd = BubInfo._instance.getBubIsplayById(801);
            // Plays only in scene 0 at hour 12, with the object at x ≤ 18.52.
            if (senceID == 0 && Bub08_1Isplay == false && pd == 0 && WorldTimer.WorldDate.hour == 12)
            {
                if (this.transform.position.x <= 18.52)  
                {
                    AudioCtrl.Instance.PlayEffect(AudioVolume.Instance.Bub_08_1, AudioVolume.Instance.ButtonDownVolume, false);
                    BubInfo._instance.updateValue(801);
                    SpeedUp.Instance.speedNomal();
                    Bub08_1Isplay = true;
                    Debug.Log(WorldTimer.WorldDate.hour);
                }
            }
        }
        if (id == 801)
        {
            // Reads the state again after the first block, so if that block just played, this one
            // is skipped. This block has no position check, so a call from x above 18.52 still
            // plays Bub_08_1 here.
            int pd = BubInfo._instance.getBubIsplayById(801);
            if (senceID == 0 && Bub08_2IsPlay == false && pd == 0 && WorldTimer.WorldDate.hour == 12)
            {       //这种情况是已经获得过指南针，在后院或者别的场景找到材料的时候。
                    AudioCtrl.Instance.PlayEffect(AudioVolume.Instance.Bub_08_1, AudioVolume.Instance.ButtonDownVolume, false);
                    BubInfo._instance.updateValue(801);
                    SpeedUp.Instance.speedNomal();
                    Bub08_1Isplay = true;
            }
        }
        if (id == 802)
        {
            // Reads 801's state too, so 802 plays only while both are unmarked. It then sets
            // Bub08_1Isplay, which blocks the first 801 block.
            int pd = BubInfo._instance.getBubIsplayById(801);
            if (senceID == 0 && Bub08_1Isplay == false && pd == 0 && BubInfo._instance.getBubIsplayById(802) == 0 && WorldTimer.WorldDate.hour == 12)
            {       //这种情况是已经获得过指南针，在后院或者别的场景找到材料的时候。
                if (this.transform.position.x <= 12.8)
                {
                    AudioCtrl.Instance.PlayEffect(AudioVolume.Instance.Bub_08_2, AudioVolume.Instance.ButtonDownVolume, false);
                    BubInfo._instance.updateValue(802);
                    SpeedUp.Instance.speedNomal();
                    Bub08_1Isplay = true;
                }
            }
        }
    }
}

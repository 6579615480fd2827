/*
 * Draws the player's Chinese, Math, English, elective and intelligence values as sliders and
 * letter grades. Start finds the object named Player, copies the five values into fields and calls
 * Show once, so the page shows the values as they were at Start. isScience picks whether the
 * elective value goes to the science row or the liberal-arts row, and hides the other row.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhoneStudy : MonoBehaviour
{
  
    [Space(10)]
    public Slider sliderChinese;
    public Slider sliderMath;
    public Slider sliderEnglish;
    public Slider sliderScience;
    public Slider sliderLiberalArt;
    public Slider sliderTalent;
    [Space(10)]
    public Text textChinese;
    public Text textMath;
    public Text textEnglish;
    public Text textScience;
    public Text textLiberalArt;
    public Text textTalent;
    [Space(10)]
    public bool isScience;
    /// <summary>
    /// Score at which a slider reaches empty; UpdateDisplay divides by it.
    /// </summary>
    private float MaxPoint = 300;

    Player playerGO;

    // 玩家属性
    float floatChinese;
    float floatMath;
    float floatEnglish;
    float OtherSub;
    float floatIntelligence;

    // Use this for initialization
    void Start()
    {
        playerGO = GameObject.Find("Player").GetComponent<Player>();

        floatChinese = playerGO.floatChinese;
        floatMath = playerGO.floatMath;
        floatEnglish = playerGO.floatEnglish;
        OtherSub = playerGO.OtherSub;
        floatIntelligence = playerGO.FloatIntelligence;
        Show();

    }
    private void Show()
    {
        UpdateDisplay(sliderChinese, textChinese, floatChinese);
        UpdateDisplay(sliderMath, textMath, floatMath);
        UpdateDisplay(sliderEnglish, textEnglish, floatEnglish);
        if (isScience)
        {
            UpdateDisplay(sliderScience, textScience, OtherSub);
            sliderLiberalArt.gameObject.SetActive(false);
            textLiberalArt.gameObject.SetActive(false);
        }
        else
        {
            UpdateDisplay(sliderLiberalArt, textLiberalArt, OtherSub);
            sliderScience.gameObject.SetActive(false);
            textScience.gameObject.SetActive(false);
        }
        UpdateDisplay(sliderTalent, textTalent, floatIntelligence);

    }
    void UpdateDisplay(Slider slider, Text text, float CurrentIndex)
    {
        // The slider shows what remains to MaxPoint, clamped at 0: a score of 75 gives (300 - 75)
        // / 300 = 0.75, and 300 or more gives 0.
        float Summary = MaxPoint - CurrentIndex;
        string updateStr = null;
        if (Summary <= 0)
        {
            Summary = 0;
        }
        slider.value = Summary / MaxPoint;

        // Each branch takes scores above the previous bound up to its own, so 95 gives b in green;
        // a NaN score matches none and leaves the text null.
        if (CurrentIndex <= 20)
        {
            updateStr = "e";
             text.color = new Color(117 / 255f, 117 / 255f, 117 / 255f);
        }
        else if (CurrentIndex >20 && CurrentIndex <= 50)
        {
            updateStr = "d";
             text.color = new Color(117 / 255f, 117 / 255f, 117 / 255f);
        }
        else if (CurrentIndex > 50 && CurrentIndex <= 90)
        {
            updateStr = "c";
             text.color = new Color(0, 162 / 255f, 1);
        }
        else if (CurrentIndex > 90 && CurrentIndex <= 140)
        {
            updateStr = "b";
             text.color = new Color(0, 1, 0);
        }
        else if (CurrentIndex > 140 && CurrentIndex <= 200)
        {
            updateStr = "a";
             text.color = new Color(1, 90 / 255f, 0);
        }
        else if (CurrentIndex > 200)
        {
            updateStr = "S";
             text.color = new Color(1, 210 / 255f, 0);
        }
        text.text = updateStr;
    }
}

/*
 * On Start, sets this object's SpriteRenderer to the sprite for WorldTimer.Instance.timeType; any
 * other time type keeps the current sprite. It needs a SpriteRenderer on the same object and
 * WorldTimer.Instance set beforehand.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
    public Sprite SunsetBG;
    public Sprite SunrizeBG;
    public Sprite NightBG;
    void Start()
    {
        SpriteRenderer backgroundSprite = GetComponent<SpriteRenderer>();
        switch (WorldTimer.Instance.timeType)
        {
            case TimeType.sunrise:
                backgroundSprite.sprite = SunrizeBG;
                break;
            case TimeType.sunset:
                backgroundSprite.sprite = SunsetBG;
                break;
            case TimeType.night:
                backgroundSprite.sprite = NightBG;
                break;     
        }
    }
	
	
    void Update()
    {
    }

    void UpdateBackground()
    {

    }
}

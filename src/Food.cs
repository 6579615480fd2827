/*
 * A meal pickup: clicking adds 40 vitality to the GameManager and its slider, then hides the food.
 * It also flags FoodControl, so the food is not shown again during the same meal hour.
 */
using UnityEngine;

public class Food : Interactive {

    bool _isEating = false;

    public override void OnClick()
    {
        gameManager = GameObject.Find("GM").GetComponent<GameManager>();
        var fc = GameObject.Find("FoodControl").GetComponent<FoodControl>();
        fc._isEating = true;
        gameManager.UpdateVitality(40);
        SliderManager vl =GameObject.Find("Slider_Vitality").GetComponent<SliderManager>();
        vl.ChangeValue(40);
        gameObject.SetActive(false);
        Bub._instance.playBubByCall(802);
    }
}

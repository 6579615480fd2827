/*
 * Phone health page: Update copies the vitality and spirit strings from UIManager every frame, and
 * init adds one AttributeItem under stateGrop for each id that AttributeInfo.getAttributeState
 * returns.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PhoneHealth : MonoBehaviour
{
  
    public GameObject content;
    public GameObject topImage;
    public GameObject stateGrop;
    public Text vText;
    public Text sText;
    public GameObject stateItemPrefab;
    void Update()
    {
        vText.text = UIManager._instance.GetVitalityStr();
        sText.text = UIManager._instance.GetSpiritStr();
    }
    public void init()
    {
        List<int> states = AttributeInfo._instance.getAttributeState();
        for (int i = 0; i < states.Count; i++)
        {
            AttributeItem item = Instantiate(stateItemPrefab, stateGrop.transform).GetComponent<AttributeItem>();
            item.Init(states[i]);
        }
        // Content keeps its width and becomes the top image's height plus one prefab height per
        // item, so a 200 top with three items of 100 gives 500.
        content.GetComponent<RectTransform>().sizeDelta = new Vector2(content.GetComponent<RectTransform>().rect.width, topImage.GetComponent<RectTransform>().rect.height + states.Count * stateItemPrefab.GetComponent<RectTransform>().rect.height);
    }
}

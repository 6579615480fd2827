/*
 * Fills a trait row: Init stores the id and copies that trait's name, explain and describe texts
 * from AttributeInfo into the three Text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttributeItem: MonoBehaviour
{
    public Text nameText;
    public Text attributeText;
    public Text describeText;

    private int id;
    public void Init(int id)
    {
        this.id = id;
        AttributeObject attribute = AttributeInfo._instance.getAttributeObjectById(id);
        nameText.text = attribute.name;
        attributeText.text = attribute.explain;
        describeText.text = attribute.describe;
    }
}

/*
 * Spawns a floating text from the effect_Value prefab under this object and shows the given
 * string; a static instance field is set in Awake.
 */
using UnityEngine;

public class Prompt : MonoBehaviour
{
    public static Prompt _instance;

    public GameObject effect_Value;
    void Awake()
    {
        _instance = this;
    }

    public void Show(string str)
    {
        EffectValue value = Instantiate(effect_Value, transform).GetComponent<EffectValue>();
        value.Show(str);
    }
}

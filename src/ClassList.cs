using UnityEngine;

/// <summary>
/// 课日程类
/// </summary>
public class ClassList : MonoBehaviour
{
    private Study study;
    // Start is called before the first frame update
    void Start()
    {
        study = gameObject.GetComponent<Study>();
    }

    // Update is called once per frame
    void Update()
    {
    }
}

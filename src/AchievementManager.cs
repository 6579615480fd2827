/*
 * Builds achievement entries as UI objects. CreateAchievement instantiates the prefab under
 * GeneralObj and wraps it in an Achievement. That Achievement writes its title, description and
 * status into the prefab's Text children. It is then registered by name, with links to
 * achievements created earlier. Start creates one test entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class Achievement
{
    private List<Achievement> dependencies = new List<Achievement>();
    GameObject AchievementObj; 
    string name;
    string description;
    string status;
    string child;

    public Achievement(GameObject AchObj, string name, string description, string status)
    {
        AchievementObj = AchObj;
        this.name = name;
        this.description = description;
        this.status = status;
        ChangeObj();
    }

    //改变Obj
    public void ChangeObj()
    {
        // Each child must exist with a Text component; Transform.Find returns null for a missing
        // child, and reading gameObject from null throws.
        GameObject Pname = AchievementObj.transform.Find("Title").gameObject;
        GameObject Pdescription = AchievementObj.transform.Find("Description").gameObject;
        GameObject Pstatus = AchievementObj.transform.Find("Status").gameObject;
        Pname.GetComponent<UnityEngine.UI.Text>().text = name;
        Pdescription.GetComponent<UnityEngine.UI.Text>().text = description;
        Pstatus.GetComponent<UnityEngine.UI.Text>().text = status;
    }
    public void AddDependency(Achievement dependency)
    {
        dependencies.Add(dependency);
    }
    public void EarnAchivement()
    {
        if (status == "")
        {
            //查找所有的 dependencies
            bool done = dependencies.Exists(x => x.status == "");
            if (done)
            {
                
            }
        }
    }
}

public class AchievementManager : MonoBehaviour
{
    private Dictionary<string, Achievement> Achievement_dic = new Dictionary<string, Achievement>();
    public GameObject AchievementPrefab;
    public GameObject GeneralObj;

    // Start is called before the first frame update
    void Start()
    {
        //测试例子
        CreateAchievement("test","test", "Earn");
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
    }

    public void CreateAchievement(string name, string description, string status, string[] dependencies = null)
    {
        // Names are unique keys; a repeated name is logged and skipped, and the first entry stays
        // unchanged.
        if (Achievement_dic.ContainsKey(name))
        {
            Debug.Log("id :" + name + " already exist");
            return;
        }
        //初始化一个游戏成就对象
        GameObject pObj = Instantiate(AchievementPrefab, GeneralObj.transform);
        Achievement pAch = new Achievement(pObj, name, description, status);
        //循环建立关系链
        if (dependencies != null)
        {
            // Each dependency name must already be registered, or the dictionary indexer throws
            // KeyNotFoundException, so create dependencies before the achievements that list them.
            foreach (string dep in dependencies)
            {
                pAch.AddDependency(
                Achievement_dic[dep]
                );
            }
        }
        Achievement_dic.Add(name, pAch);
    }
}

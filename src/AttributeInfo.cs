/*
 * Loads the trait table from the "AttributeInfoList" file into a dictionary keyed by id during
 * Awake. It tracks how many traits exist and how many the player owns, and writes the table back
 * on request. Traits are granted one at a time through GetAttributeById, which flips the owned
 * flag in memory and notifies InteractionControl. Nothing reaches the file until UpdateDateBase
 * rebuilds it from the dictionary and the saved header line.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class AttributeInfo : MonoBehaviour
{
    public static AttributeInfo _instance;
    private Dictionary<int, AttributeObject> AttributeObjectInfoDic = new Dictionary<int, AttributeObject>();
    private string fileName = "AttributeInfoList";
    /// <summary>
    /// AttributeCount counts rows read. AttributeIsHaveCount counts rows loaded with a nonzero
    /// owned flag plus traits granted later, and the shown code only ever increases it.
    /// </summary>
    public int AttributeCount;
    public int AttributeIsHaveCount;
    /// <summary>
    /// Header line from the file, kept verbatim so that the rewrite reproduces it.
    /// </summary>
    private string FormatText;
    void Awake()
    {
        _instance = this;

        DicInit();
    }

    private void DicInit()
    {
        string all = AndroidFileHelper.ReadFile(fileName);

        // Row 0 is the header, and the loop stops one short of the array end to skip the empty
        // element after the final newline. Example: "h\na\nb\n" splits into four parts, so rows a
        // and b are read. Each data row must therefore be followed by a newline to be read.
        string[] line = all.Split('\n');
        FormatText = line[0];
        for ( int i = 1; i < line.Length - 1; ++i)
        {
            string str = line[i];
            // Expects twelve comma-separated columns with no commas inside a field.
            string[] field = str.Split(',');

            //0 ID(int) 
            int id = int.Parse(field[0]);

            //1 name(string) 
            string name = field[1];

            //2 ishave（bool）
            bool ishave = false;
            // Any nonzero value marks the trait as owned and counts it. UpdateDateBase later
            // writes it back as 1.
            if (int.Parse(field[2]) == 0)
            {
                ishave = false;
            }
            else
            {
                ishave = true;
                AttributeIsHaveCount += 1;
            }


            //3 vitality(int)
            int vitality = int.Parse(field[3]);

            //4 spirit（int）
            int spirit = int.Parse(field[4]);

            //5 speed（float）
            float speed = float.Parse(field[5], CultureInfo.InvariantCulture);

            //6 chinese（float）
            float chinese = float.Parse(field[6], CultureInfo.InvariantCulture);

            //7 math（float）
            float math = float.Parse(field[7], CultureInfo.InvariantCulture);

            //8 english（float）
            float english = float.Parse(field[8], CultureInfo.InvariantCulture);

            //9 othersub（float）
            float otherSub = float.Parse(field[9], CultureInfo.InvariantCulture);

            //10 explain（string）
            string explain = field[10];

            //11 describe（string）
            string describe = field[11];

            //生成对象 添加到数据

            AttributeObject ao = new AttributeObject();

            //0 ID(int) 
            ao.id = id;

            //1 name(string) 
            ao.name = name;
            //2 ishave（bool）
            ao.ishave = ishave;

            //3 vitality(int)
            ao.vitality = vitality;

            //4 spirit（int）
            ao.spirit = spirit;

            //5 speed（float）
            ao.speed = speed;

            //6 chinese（float）
            ao.chinese = chinese;

            //7 math（float）
            ao.math = math;

            //8 english（float）
            ao.english = english;

            //9 othersub（float）
            ao.otherSub = otherSub;

            //10 explain（string）
            ao.explain = explain;

            //11 describe（string）
            ao.describe = describe;

            //添加到数组
            AttributeObjectInfoDic.Add(id, ao);
            // A duplicate id makes Add throw before this count, so after a full load
            // AttributeCount equals the dictionary size.
            AttributeCount++;
        }
    }
    public AttributeObject getAttributeObjectById(int id)
    {
        AttributeObject ao = null;

        if (AttributeObjectInfoDic.ContainsKey(id))
        {
            ao = AttributeObjectInfoDic[id];
        }

        return ao;
    }


    /// <summary>
    /// Does nothing for an unknown or already owned id. Otherwise it marks the trait owned, raises
    /// the owned count and passes the id to InteractionControl before asking it to refresh. The
    /// count must rise here because GameManager compares it with AttributeCount to decide whether
    /// any trait is left to draw.
    /// </summary>
    public void GetAttributeById(int id)
    {
        if (AttributeObjectInfoDic.ContainsKey(id))
        {
            AttributeObject ao = AttributeObjectInfoDic[id];
            if(ao.ishave == false)
            {
                ao.ishave = true;
                AttributeIsHaveCount++;
                InteractionControl._instance.UpdateVitalityAndSpiritAttribution(id);
                InteractionControl._instance.UpdateAttribution();
            }
        }
    }

    /// <summary>
    /// The id must be in the table, because the lookup result is read directly.
    /// </summary>
    public bool DemandAttributeIsHaveOrNotById(int id)//判断有没有id对应的状态 有返回true 无返回false
    {
        AttributeObject ao = getAttributeObjectById(id);

        if(ao.ishave == true)
        {
            return true; 
        }
        

        return false;
    }
    /// <summary>
    /// Collects the ids of owned traits in dictionary enumeration order.
    /// </summary>
    public List<int> getAttributeState()
    {
        List<int> result = new List<int>();
        foreach(KeyValuePair<int, AttributeObject> item in AttributeObjectInfoDic)
        {
            AttributeObject ao = item.Value;
            if (ao.ishave == true)
            {
                result.Add(ao.id);
            }
        }

        return result;
    }




    /// <summary>
    /// Rebuilds the whole file: the header, then one line per trait in the column order DicInit
    /// reads. Every line ends in a newline, so the next load's Length - 1 loop sees every row.
    /// Owned is written as 1 or 0.
    /// </summary>
    public void UpdateDateBase()
    {
        string all = string.Empty;
        all += FormatText + "\n";
        foreach (KeyValuePair<int, AttributeObject> item in AttributeObjectInfoDic)
        {
            string one;
            AttributeObject ao = item.Value;
            //0 ID(int) 
            one = ao.id.ToString();

            //1 name(string)
            one += "," + ao.name.ToString();

            //2 ishave（bool）
            if (ao.ishave == true)
            {
                one += "," + "1";
            }
            else
            {
                one += "," + "0";
            }

            //3 vitality(int)
            one += "," + ao.vitality.ToString();

            //4 spirit（int）
            one += "," + ao.spirit.ToString();

            //5 speed（float）
            one += "," + ao.speed.ToString(CultureInfo.InvariantCulture);

            //6 chinese（float）
            one += "," + ao.chinese.ToString(CultureInfo.InvariantCulture);

            //7 math（float）
            one += "," + ao.math.ToString(CultureInfo.InvariantCulture);

            //8 english（float）
            one += "," + ao.english.ToString(CultureInfo.InvariantCulture);

            //9 othersub（float）
            one += "," + ao.otherSub.ToString(CultureInfo.InvariantCulture);

            //10 explain（string）
            one += "," + ao.explain.ToString();

            //11 describe（string）
            one += "," + ao.describe.ToString() ;

            all += one + "\n";
        }

        AndroidFileHelper.WriteFile(fileName, all);
    }
}

/// <summary>
/// One row of the trait table; the number in each field comment is its CSV column index.
/// </summary>
public class AttributeObject
{
    /// <summary>
    /// 0 ID(int) 
    /// </summary>
    public int id;
    /// <summary>
    /// 1 name(string) 
    /// </summary>
    public string name;
    /// <summary>
    /// 2 ishave（bool）
    /// </summary>
    public bool ishave; // 0false  1true



    /// <summary>
    /// 3 vitality(int)
    /// </summary>
    public int vitality;

   
    /// <summary>
    /// 4 spirit（int）
    /// </summary>
    public int spirit;



    /// <summary>
    /// 5 speed（float）
    /// </summary>
    public float speed;


    /// <summary>
    /// 6 chinese（float）
    /// </summary>
    public float chinese;


    /// <summary>
    /// 7 math（float）
    /// </summary>
    public float math;


    /// <summary>
    /// 8 english（float）
    /// </summary>
    public float english;


    /// <summary>
    /// 9 othersub（float）
    /// </summary>
    public float otherSub;


    /// <summary>
    /// 10 explain（string）
    /// </summary>
    public string explain;


    /// <summary>
    /// 11 describe（string）
    /// </summary>
    public string describe;   


}

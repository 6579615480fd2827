/*
 * Loads the item table from "ObjectsInfoList.csv" through DataBase, one ObjectInfo per row keyed
 * by id. Other code can look items up by id or name, remove them and save the table. Loading
 * happens in Start through Init, which also sets _instance, so the singleton is null until this
 * component's Start has run.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using CommonTool;
using System;

public class GameObjectsInfo : MonoBehaviour
{
    public static GameObjectsInfo _instance;//单例类, 供别人方便地调用
    public enum ObjectType{//物品类型枚举
        Buff, Goods,
    }

    public enum AttributeType
    {empty,
    }

    /// <summary>
    /// One row of the table; the fields appear in the same order as the CSV columns.
    /// </summary>
    public class ObjectInfo{// "处头表"数据类
        public int         id;
        public string      name;
        public string      icon_name;
        public ObjectType  ObjectType;
        public float       price_buy; //buy

        public float       vitality;
        public float       spirit;
        public float       lucky;
        public float       moveSpeed;

        public float       Chinese; //the increasement of study atributions
        public float       Math;
        public float       English;
        public float       OtherSub;

        public AttributeType AttributeType;
        /// <summary>
        /// Kept as raw text; nothing here parses it.
        /// </summary>
        public string      attributeValue; //the increasement
        public string      infoForPlayer;
    }

    private Dictionary<int, ObjectInfo> m_objectInfo_dic = new Dictionary<int, ObjectInfo>();
    private string fileName = "ObjectsInfoList";//处头表表名
    private string FormatText;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        _instance = this;
        ReadInfo();
    }

    private void ReadInfo()//读取表数据到类成员中
    {
        // DataBase.ReadCsv opens the file with FileMode.Open, so a missing file throws here.
        string all = DataBase.ReadCsv(fileName);
        
        string[] line = all.Split('\n');
        FormatText = line[0];
        // Index 0 is the header and the last split element is skipped, so each data row must be
        // followed by a newline.
        for (int i = 1; i < line.Length-1; ++i)
        {
            string str = line[i];
            
            ObjectInfo one_object = new ObjectInfo();

            string[] field = str.Split(',');
            // Walks fifteen columns in order: id, name, icon, type, price, four stats, four
            // subjects, attribute type, attribute value and player text. Each read advances
            // little_index, so adding a column means adding a read at the matching point.
            int little_index = 0;           

            //主键 处头ID
            int id = int.Parse(field[little_index++]);           
            //处头名字
            string name = field[little_index++];
            //贴图名字
            string icon_name = field[little_index++];
            //类型
            string object_type = field[little_index++];
            ObjectType tp = ObjectType.Goods;
            // Only "Goods" and "Buff" are recognised. Any other text, including a difference in
            // case, falls back to Goods.
            switch (object_type)
            {
                case "Goods": tp = ObjectType.Goods; break;
                case "Buff": tp = ObjectType.Buff; break;
                default: break;
            }
            //赋值
            one_object.id = id;
            one_object.name = name;
            one_object.icon_name = icon_name;
            one_object.ObjectType = tp;

            //购入价格
            float price_buy = float.Parse(field[little_index++], CultureInfo.InvariantCulture);
            one_object.price_buy = price_buy;

            //四大属性
            float vitality = float.Parse(field[little_index++], CultureInfo.InvariantCulture);
            float spirit = float.Parse(field[little_index++], CultureInfo.InvariantCulture);
            float lucky = float.Parse(field[little_index++], CultureInfo.InvariantCulture);
            float moveSpeed = float.Parse(field[little_index++], CultureInfo.InvariantCulture);
            one_object.vitality = vitality;
            one_object.spirit = spirit;
            one_object.lucky = lucky;
            one_object.moveSpeed = moveSpeed;



            //四门科目
            float Chinese = float.Parse(field[little_index++], CultureInfo.InvariantCulture);
            float Math = float.Parse(field[little_index++], CultureInfo.InvariantCulture);
            float English = float.Parse(field[little_index++], CultureInfo.InvariantCulture);
            float OtherSub = float.Parse(field[little_index++], CultureInfo.InvariantCulture);
            one_object.Chinese = Chinese;
            one_object.Math = Math;
            one_object.English = English;
            one_object.OtherSub = OtherSub;


            //special attribution
            string attType = field[little_index++];
            // The attribute type column is read only to advance the index. Every row gets
            // AttributeType.empty, the enum's only member.
            AttributeType ityp = AttributeType.empty;
            //atribute value
            string attributeValue = field[little_index++];
            //赋值
            one_object.AttributeType = ityp;
            one_object.attributeValue = attributeValue;

            //description for player
            string infoForPlayer = field[little_index++];
            one_object.infoForPlayer = infoForPlayer;

            // A duplicate id makes Add throw and stops the load.
            m_objectInfo_dic.Add(id, one_object);
        }
    }

    public int AllObjectsCount()
    {
        return m_objectInfo_dic.Count;
    }

    public ObjectInfo QueryData(int id)//通过主键 (处头ID) 索引处头详细数据
    {
        ObjectInfo qio = null;

        if (m_objectInfo_dic.ContainsKey(id))//判断是否存在
        {
            qio = m_objectInfo_dic[id];//拿出数据
        }

        return qio;
    }

    /// <summary>
    /// Linear scan with no early exit, so when names repeat the last match in enumeration order is
    /// returned. It returns null when no name matches.
    /// </summary>
    public ObjectInfo QueryData(string name)//通过名字检索
    {
        ObjectInfo qio = null;
        foreach (KeyValuePair<int,ObjectInfo> item in m_objectInfo_dic)
        {
            if (item.Value.name == name)
                qio = item.Value;
        }
        return qio;
    }

    /// <summary>
    /// Removes the item from memory only; the file changes when UpdateDatabase runs.
    /// </summary>
    public void RemoveData(int id) //删除数据 若被删除的id不存在不报错
    {
        m_objectInfo_dic.Remove(id);
    }

    /// <summary>
    /// Writes the header followed by each row on its own line, with columns in ReadInfo's order.
    /// Enum values are written as their names, so Goods and Buff parse back to the same type.
    /// </summary>
    public void UpdateDatabase()
    {
        string all = string.Empty;
        all += FormatText;

        foreach (KeyValuePair<int, ObjectInfo> item in m_objectInfo_dic)
        {
            string one;
            ObjectInfo qio = item.Value;

            //主键 处头ID
            one = qio.id.ToString();
            //处头名字
            one += "," + qio.name;
            //贴图名字
            one += "," + qio.icon_name;
            //类型
            one += "," + qio.ObjectType.ToString();
            //价格
            one += "," + qio.price_buy.ToString(CultureInfo.InvariantCulture);

            //四大属性
            one += "," + qio.vitality.ToString(CultureInfo.InvariantCulture);
            one += "," + qio.spirit.ToString(CultureInfo.InvariantCulture);
            one += "," + qio.lucky.ToString(CultureInfo.InvariantCulture);
            one += "," + qio.moveSpeed.ToString(CultureInfo.InvariantCulture);
            //四门科目
            one += "," + qio.Chinese.ToString(CultureInfo.InvariantCulture);
            one += "," + qio.Math.ToString(CultureInfo.InvariantCulture);
            one += "," + qio.English.ToString(CultureInfo.InvariantCulture);
            one += "," + qio.OtherSub.ToString(CultureInfo.InvariantCulture);
            //special attribution
            one += "," + qio.AttributeType.ToString();
            //atribute value
            one += "," + qio.attributeValue;
            //desciption for player
            one += "," + qio.infoForPlayer;

            all += "\n" +one ;
        }

        DataBase.WriteCsv(fileName,all + "\n");
    }
}

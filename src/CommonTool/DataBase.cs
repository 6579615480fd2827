/*
 * Reads and writes whole CSV tables in Unity's StreamingAssets folder by name, adding the ".csv"
 * extension. Both sides use Encoding.Default, so text written by WriteCsv decodes the same way in
 * ReadCsv.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace CommonTool
{
    public class DataBase
    {
        public static String ReadCsv(String name)//读取
        {
            String filePath = Application.streamingAssetsPath + "/" + name + ".csv";
            FileStream fs = new FileStream(filePath, FileMode.Open);
            byte[] bytes = new byte[fs.Length];
            fs.Read(bytes, 0, bytes.Length);
            fs.Close();

            String result = Encoding.Default.GetString(bytes);       

            return result;
        }

        public static void WriteCsv(String name,String text)//写入
        {
            String filePath = Application.streamingAssetsPath + "/" + name + ".csv";
            // FileMode.Create truncates an existing file, so the whole table is replaced by text.
            FileStream fs = new FileStream(filePath, FileMode.Create);
            StreamWriter sw = new StreamWriter(fs, Encoding.Default);
            sw.Write(text);
            sw.Close();
            fs.Close();
        }
    }
}

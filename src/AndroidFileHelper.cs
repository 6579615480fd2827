/*
 * The game's writable tables: <name>.csv in Application.persistentDataPath, read and written as
 * UTF-8. A table's default is the file of the same name in StreamingAssets.
 */
using System.IO;
using System.Text;
using UnityEngine;

///<summary>
///可写数据表的读写
///</summary>
public static class AndroidFileHelper
{
    private static string FilePath(string name)
    {
        return Application.persistentDataPath + "/" + name + ".csv";
    }

    private static string DefaultPath(string name)
    {
        return Application.streamingAssetsPath + "/" + name + ".csv";
    }

    public static string ReadFile(string name)
    {
        return File.ReadAllText(FilePath(name), Encoding.UTF8);
    }

    //整个替换，null写空文件
    public static void WriteFile(string name, string text)
    {
        File.WriteAllText(FilePath(name), text ?? string.Empty, new UTF8Encoding(false));
    }

    public static void DeleteFile(string name)
    {
        if (File.Exists(FilePath(name)))
        {
            File.Delete(FilePath(name));
        }
    }

    //已有的存档不覆盖
    public static void CopyFileFromStreamingAsset(string name)
    {
        if (!File.Exists(FilePath(name)))
        {
            File.Copy(DefaultPath(name), FilePath(name));
        }
    }

    /// <summary>
    /// Creates a missing table from its default, or empty where there is none (PlotStatus), and
    /// returns its text.
    /// </summary>
    public static string ReadFileOrCreat(string name)
    {
        if (File.Exists(DefaultPath(name)))
        {
            CopyFileFromStreamingAsset(name);
        }
        else if (!File.Exists(FilePath(name)))
        {
            WriteFile(name, null);
        }
        return ReadFile(name);
    }
}

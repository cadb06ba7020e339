/*
 * Reads and writes configs as JSON through LitJson. loadConfig reads the persistentDataPath copy
 * only when canUpdate is true and that file exists; otherwise it reads the Resources TextAsset. If
 * neither exists, it logs an error and leaves the ref argument untouched. onUpdate is accepted but
 * never called here.
 */
using System;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// 配置文件读写（JSON）。可热更新的配置（canUpdate）优先读 persistentDataPath 下服务器更新下来的副本，
/// 否则读 Resources 下随包的配置；服务器推送新配置后以配置名回调 onUpdate（这里没有服务器，不会回调）。
/// </summary>
public static class FileUtil
{
    /// <summary>
    /// 按名字读取配置到 config；找不到配置时 config 不变
    /// </summary>
    public static void loadConfig<T>(string cfgName, ref T config, Action<string> onUpdate, bool canUpdate = true)
    {
        string updated = Path.Combine(Application.persistentDataPath, cfgName + ".json");
        string json = null;
        // When canUpdate is false, an existing updated file is ignored.
        if (canUpdate && File.Exists(updated))
        {
            json = File.ReadAllText(updated);
        }
        else
        {
            TextAsset asset = Resources.Load<TextAsset>(cfgName);
            if (asset != null)
            {
                json = asset.text;
            }
        }
        if (json == null)
        {
            Debug.LogError("config not found: " + cfgName);
            return;
        }
        config = JsonMapper.ToObject<T>(json);
    }

    /// <summary>
    /// 把配置写成 JSON：可热更新的写到 persistentDataPath（loadConfig 优先读它），
    /// 否则写到 persistentDataPath/Resources 下，供拷进工程的 Resources 目录
    /// </summary>
    public static void writeConfigToFile<T>(string cfgName, T config, bool canUpdate = true)
    {
        // Non-updatable configs go to a Resources subfolder under persistentDataPath, which
        // loadConfig never reads.
        string dir = canUpdate ? Application.persistentDataPath : Path.Combine(Application.persistentDataPath, "Resources");
        // Does nothing if the folder already exists.
        Directory.CreateDirectory(dir);
        string path = Path.Combine(dir, cfgName + ".json");
        File.WriteAllText(path, JsonMapper.ToJson(config));
        Debug.Log("config written: " + path);
    }
}

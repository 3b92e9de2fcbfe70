/*
 * Downloads a file over WWW into a DownLoadApk folder under persistentDataPath and hands the local
 * path to a callback; DownLoadInstall uses this to fetch an APK and pass the saved path to a Java
 * install helper. LoadFile skips the download when the target file already exists. Otherwise it
 * recreates the folder, which removes its earlier files, and starts the download coroutine. The
 * local name is built from the URL's last path segment before the final dot, the suffix text and
 * the fixed extension apk.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

/// <summary>
/// 下载文件并保存在本地
/// </summary>
/// 

public class DownLoadTool:UnityDoDesSingle< DownLoadTool>
{
    /// <summary>
    /// 下载apk地址
    /// </summary>
    /// <param name="url"></param>
    public void DownLoadInstall(string url)
    {
        UnityDoDesSingle<DownLoadTool>.Get.LoadFile(url, "1", delegate (string path){
           
            AndroidJavaClass jc = new AndroidJavaClass("com.solrezo.install.Tool");
           
            jc.CallStatic("InstallAPK", SolnenexAdManager.GetActivity(), path);
        });
    }
    public void LoadFile(string url, string _suffix="", System.Action<string> endAction = null, System.Action<float> proAction=null)
    {
        if (!string.IsNullOrEmpty(url+ _suffix))
        {
            if (!System.IO.File.Exists(GetSavePath(url + _suffix, _suffix)))
            {
                CreatePath(System.IO.Path.Combine(persistentPath, "DownLoadApk"));
                StartCoroutine(DownLoadFileByWWW(url, _suffix, endAction,proAction));
            }
            else
            {
                endAction?.Invoke(GetSavePath(url + _suffix, _suffix));
            }



        }
        else
        {
            UnityEngine.Debug.LogError("WebUtils error: url is null!");
        }

    }
    IEnumerator DownLoadFileByWWW(string url, string _suffix = "", System.Action<string> callback = null,System.Action<float> proAction=null)
    {

        WWW www = new WWW(url);
        while(!www.isDone)
        {
            proAction?.Invoke(www.progress);
            yield return null;
        }
        yield return www;
        Debug.Log(www.bytes.Length);
        // On error the coroutine ends without calling the callback.
        if (!string.IsNullOrEmpty(www.error))
        {
            www.Dispose();
            yield break;
        }
        // Bytes are written to disk only for URLs starting with "http"; other URLs still reach the
        // callback with the computed path.
        if (url.Substring(0, 4) == "http")
        {
            Debug.Log(GetSavePath(url + _suffix, ""));
            SaveAssets(GetSavePath(url + _suffix, _suffix), www.bytes);
        }
        www.Dispose();
        callback?.Invoke(GetSavePath(url + _suffix, _suffix));

    }
    public static void SaveAssets(string path, byte[] bytes)
    {
        // FileMode.Create overwrites any existing file at path.
        FileStream fs = new FileStream(path, FileMode.Create);
        fs.Write(bytes, 0, bytes.Length);
        fs.Close();
    }

    public static string persistentPath
    {
        get
        {
            return Application.persistentDataPath;
        }
    }

    /// <summary>
    /// 远程地址转存入本地地址
    /// </summary>
    /// <param name="url"></param>
    public static string GetSavePath(string url, string version="")
    {
        string _suffix = GetSuffix(url);
        string fileFormat = "{0}{1}." + _suffix;
        // Example: url "x/y/game.apk1" (LoadFile appends "1") with version "1" gives "game" from
        // GetFileName and the file DownLoadApk/game1.apk.
        return System.IO.Path.Combine(System.IO.Path.Combine(persistentPath, "DownLoadApk"), string.Format(fileFormat, GetFileName(url),version));
    }

    /// <summary>
    /// 根据URL获取文件名
    /// </summary>
    /// <param name="url"></param>
    public static string GetFileName(string url)
    {
        string[] _urlSplit = url.Split('.');
        // Takes the text before the last dot and then its last '/' segment; a URL with no dot
        // makes the index -1 and throws IndexOutOfRangeException.
        string[] _urlChild = _urlSplit[_urlSplit.Length - 2].Split('/');
        return _urlChild[_urlChild.Length - 1];

    }


    /// <summary>
    /// 创建下载目录
    /// </summary>
    /// <param name="path"></param>
    static void CreatePath(string path)
    {

        // Deletes only the top-level files before removing the folder, then recreates it empty.
        if (Directory.Exists(path))
        {
            foreach (var item in Directory.GetFiles(path))
            {
                File.Delete(item);
            }
            Directory.Delete(path);
        }
        Directory.CreateDirectory(path);

    }

    /// <summary>
    /// 返回文件格式
    /// </summary>
    public static string GetSuffix(string url)
    {
        string[] _urlSplit = url.Split('.');
        string suffix = _urlSplit[_urlSplit.Length - 1];
        return "apk";

    }
}

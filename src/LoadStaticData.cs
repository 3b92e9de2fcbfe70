/*
 * Loads four CSV files from StreamingAssets/Csv into csvDict as raw text keyed by name, then
 * getData turns one named text into typed rows. init must run before getData, because getData
 * reads csvDict. Each row type implements IReader. Its string indexer receives each header key and
 * cell text, and getData stores every row in a dictionary keyed by the first cell parsed as int.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using LitJson;
using System.Diagnostics;


public class LoadStaticData    //csv文件读取,这个类载入MonoScript
{
    private Dictionary<string, string> csvDict;

    public void init()
    {
		csvDict = new Dictionary<string, string> ();
		readCSV("Weaponlist", "Weaponlist");
		readCSV("Songlist", "Songlist");
		readCSV("Musicshootlevel", "Musicshootlevel");
		readCSV("Passtoexpgold", "Passtoexpgold");
        
    }
    private string LoadTextData(string url)
    {
        WWW www = new WWW(url);
        // Spins until the request finishes, which blocks the caller and makes the load
        // synchronous.
        while (!www.isDone) {; }
        return www.text;
    }
    private void readCSV(string url, string name)
    {
        url = Application.streamingAssetsPath + "/Csv/" + url+".csv";
        UnityEngine.Debug.Log(url);
        string csv = LoadTextData(url);
        UnityEngine.Debug.Log(csv);
        csvDict.Add(name, csv);

    }

    public void getData<T>(Dictionary<int,T> dict ,string csvName) where T : IReader,new()
    {
        // Strips every \n and splits on \r, so CRLF endings give one entry per line, while a file
        // with bare \n endings becomes one single entry.
        string[] tempArray = csvDict[csvName].Replace("\n", "").Split('\r');//减去csv中的回车换行

        string[] headStringList = tempArray[1].Split(',');

        //用于计算运算时间
        Stopwatch stopWatch = new Stopwatch();
        stopWatch.Start();

        // The last entry is always skipped, since a trailing CRLF leaves it empty; without a final
        // line break the last row is lost.
        for (int i = 2; i <tempArray.Length-1; i++)
        {
            string[] arr = tempArray[i].Split(',');
            T temp = new T();
            for (int j = 0; j < headStringList.Length; j++)
            {
                string key = headStringList[j].Split('|')[0];
                temp[key] = arr[j];
            }
            // A repeated id makes Add throw.
            dict.Add(int.Parse(arr[0]), temp);
        }
        stopWatch.Stop(); //  停止监视
        UnityEngine.Debug.Log(string.Format("Function CostTime：{0} ms", stopWatch.ElapsedMilliseconds));
    }
}

/// <summary>
/// Write-only indexer: getData passes header keys and cell text, and each implementer picks the
/// keys it keeps.
/// </summary>
public interface IReader
{
    string this[string name] { set; }
}

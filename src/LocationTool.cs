/*
 * Decides whether the download task may be opened by finding the device's province and checking it
 * against the ignore list, keeping the answer in IsCanOpenDownLoadTask. The province comes either
 * from a synchronous Android-side call or from a reverse-geocoding web request built from
 * coordinates, which GetGps delivers as longitude then latitude. After either path sets the flag,
 * the home panel's download button is refreshed, but only once GameManager.IsGoMain is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LocationTool : UnityDoDesSingle<LocationTool>
{
    /// <summary>
    /// 忽略的省份的名字
    /// </summary>
    public List<string> IgnoreProvinceNameList = new List<string>()
                     {
                         "北京市"
                     }; 

    /// <summary>
    /// 地址中是否包含忽略的省份
    /// </summary>
    /// <param name="ProvinceName"></param>
    /// <returns></returns>
    private bool ContainProvinceName(string ProvinceName)
    {
        // Matches when a list entry contains the given name as a substring, so a partial name also
        // counts and an empty name matches any entry; an empty list always gives false, which
        // leaves the task open.
        foreach (var ProvinceStr in IgnoreProvinceNameList)
        {
            if (ProvinceStr.Contains(ProvinceName))
            {
                return true;
            }
        }

        return false; 
    }

    private void GetRestProvince(string E, string N)
    {
        // E comes before N in the location parameter, matching the longitude-then-latitude order
        // GetGps passes to its callback.
        HttpControl control
                       = new HttpControl(string.Format("https://restapi.amap.com/v3/geocode/regeo?output=json&location={0},{1}&key=YOUR_AMAP_KEY", E, N), "", "", 2);
        //incident 加载完成后的处理
        control.incident.OnCompleted = (data) =>
        {
            Debug.Log(data);
            //返回的数据转为字典形式
            var reply = LitJson.JsonMapper.ToObject(data);
            var pordovinceName = reply["regeocode"]["addressComponent"]["province"]; 
            Debug.Log("获取到的城市名字：" + pordovinceName); 
            IsCanOpenDownLoadTask = !ContainProvinceName(pordovinceName.ToString());
            if (GameManager.IsGoMain)
            {
                UnityDoDesSingle<UIManager>.Get.GetPanel<HomeMainPlane>().RefreshDownloadtaskbut();
            }
        };

        // The request runs as a coroutine on this component, so the flag changes later, when
        // OnCompleted fires, not when this method returns.
        StartCoroutine(UnityDoDesSingle<HttpTool>.Get.HttpRank(null, new HttpControl[1] { control }));
    }


    public bool IsCanOpenDownLoadTask;
    /// <summary>
    /// 获取移动的位置
    /// </summary>
    /// <returns></returns>
    public void GetCanOpenDownLoadTask()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.solrezo.install.GetAppTool");
        string PordovinceName = jc.CallStatic<string>("initGecooder", Tool.GetActivity());
        jc.Dispose();
        Debug.Log("获取到的城市名字：" + PordovinceName); 
        IsCanOpenDownLoadTask
            = !ContainProvinceName(PordovinceName);

        if (GameManager.IsGoMain)
        {
            UnityDoDesSingle<UIManager>.Get.GetPanel<HomeMainPlane>().RefreshDownloadtaskbut();
        }
    }

    /// <summary>    
    /// 获得GPS    
    /// </summary>    
    /// <returns></returns>    
    public static IEnumerator GetGps(Action<string, string> action)
    {
        if (!Input.location.isEnabledByUser) 
        {
            Debug.Log(Input.location.isEnabledByUser);
            yield break;
        }
        Input.location.Start(3, 3);
        int maxWait = 20;
        while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0)
        {
            //等待中  
            yield return new WaitForSeconds(1);
            maxWait--;
        }
        Debug.Log("N:" + Input.location.lastData.latitude + " E:" + Input.location.lastData.longitude);
        // lastData is passed on however the wait ended, ready, failed or timed out after 20
        // one-second polls; longitude goes first, and the service is stopped only after the
        // callback returns.
        action?.Invoke(Input.location.lastData.longitude.ToString(), Input.location.lastData.latitude.ToString()); 
        Input.location.Stop();
    } 
}

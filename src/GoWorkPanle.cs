/*
 * Runs a timed work job. GoWork stamps a finish time WorkTime seconds after a fetched current
 * time, lowers the daily count and saves GoWorkModel. The UpdateGame loop then checks the time
 * each second and shows a countdown until that finish time passes. When it passes, isget turns on,
 * and the next GoWork call plays a reward ad and opens AwardPanel, whose GetAction resets
 * Accomplish and saves. The loop also keeps GameManager.IsHaveWifi current, which gates GoWork and
 * HomeMainPlane's Withdrawbut, and it switches that panel's hongdian3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Persisted work state. Accomplish is the finish time as a culture-formatted string and goes back
/// to the same fixed default after a claim. goWorkNum counts the jobs left, and isWork marks a job
/// in progress.
/// </summary>
[System.Serializable]
public class GoWorkModel
{
    public string Accomplish = "2020-11-18 11:13:36";
    public int goWorkNum = 5;
    public bool isWork;


}
public class GoWorkPanle : BaseUI
{
    public Text DownTime_text;
    public Button goWork_but;
    public Button back;
    public Sprite[] icon;
    // 0可做工1可领取
    public Image tootipImage;
    private bool isget;
    public override string UIPrefabName => "GoWorkPanle";
    public override string UIDescribe => "去打工页面";
    bool isopen;
    HomeMainPlane homeMainPlane;
    private GoWorkModel GoWorkModel => UnityDoDesSingle<GameDataManager>.Get.GoWorkModel;
    /// <summary>
    /// Job length in seconds. With 3600, a job ends one hour after it starts and the countdown
    /// begins at 60:00.
    /// </summary>
    public int WorkTime = 3600;
    System.TimeSpan subtime;
    string downtimestring;
    bool isfresh;
    System.DateTime currtime;
    float index = 1f;
    /// <summary>
    /// Endless loop ticking about once per second. Connection state is refreshed on every tick.
    /// Time is fetched only while a job runs and is not yet claimable. When no job runs, the idle
    /// view is drawn once and then skipped until GoWork clears isfresh.
    /// </summary>
    public IEnumerator UpdateGame()
    {
        while (true)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                GameManager.IsHaveWifi = true;
                if (GoWorkModel.isWork)
                {
                    if (!isget)
                    {

                        // The local clock is the fallback used when both time sources fail or the
                        // JSON does not parse. This local hides the field of the same name, so the
                        // field is not updated here.
                        System.DateTime currtime = System.DateTime.Now;
                        WWW www = new WWW("http://quan.suning.com/getSysTime.do");
                        while (!www.isDone)
                        {
                            yield return 0;
                        }

                        // A body longer than 200 characters is treated as a page rather than the
                        // expected JSON. The time is then taken from the Date header of a second
                        // request.
                        if (www.text.Length > 200)
                        { //说明获取的不是json

                            WWW baiduwww = new WWW("https://www.baidu.com");
                            yield return baiduwww;
                            if (baiduwww.isDone)
                            {
                                if (string.IsNullOrEmpty(baiduwww.error))
                                {
                                    var headerDict = baiduwww.responseHeaders;
                                    string key = "DATE"; //返回结果都是大写字母
                                    string dateStr = null;
                                    if (headerDict != null && headerDict.ContainsKey(key))
                                    {
                                        headerDict.TryGetValue(key, out dateStr);
                                    }
                                    if (dateStr == null)
                                    {
                                        Debug.Log("DATE is null");
                                        currtime = System.DateTime.Now;
                                    }
                                    else
                                    {
                                        // GMT2Local converts the header's GMT text into a
                                        // DateTime.
                                        currtime = OffLineTimer.GMT2Local(dateStr);
                                    }
                                }
                            }
                            baiduwww.Dispose();
                        }
                        else
                        {
                            try
                            {
                                // Parses the sysTime2 field of the JSON. Any exception is
                                // swallowed, and the local clock stays in effect.
                                currtime = System.Convert.ToDateTime(JsonUtility.FromJson<OffLineTimer.WebTime>(www.text).sysTime2);
                            }
                            catch (System.Exception)
                            {
                            }
                        }
                        www.Dispose();
                        // Remaining time is finish minus now. For example, a finish at 12:00:00
                        // with now at 11:58:30 gives 90 seconds, shown as 1:30. Zero or less means
                        // the job is done.
                        subtime = System.Convert.ToDateTime(GoWorkModel.Accomplish).Subtract(currtime);
                        if (subtime.TotalSeconds <= 0)
                        {
                            // Once isget is set, no further time requests run until the reward
                            // callback in GoWork clears it.
                            isget = true;
                            Debug.Log("可以领取");
                            tootipImage.sprite = icon[1];
                            tootipImage.SetNativeSize();
                            SetGoActive(tootipImage.gameObject);
                            SetGoActive(DownTime_text.gameObject, false);
                            SetGoActive(HomeMainPlane.hongdian3, true);
                        }
                        else
                        {
                            downtimestring = TimeConversion((float)subtime.TotalSeconds) + "后可领取";
                            DownTime_text.text = downtimestring;
                            SetGoActive(DownTime_text.gameObject);
                            SetGoActive(tootipImage.gameObject, false);
                            SetGoActive(HomeMainPlane.hongdian3, false);
                        }
                    }
                }
                else
                {
                    // isfresh lets the idle view draw once. GoWork resets it when a job starts, so
                    // the view is redrawn once isWork turns false again.
                    if (!isfresh)
                    {

                        if (GoWorkModel.goWorkNum > 0)
                        {
                            tootipImage.sprite = icon[0];
                            tootipImage.SetNativeSize();
                            tootipImage.gameObject.SetActive(true);
                            DownTime_text.gameObject.SetActive(false);
                            SetGoActive(HomeMainPlane.hongdian3);
                        }
                        else
                        {
                            Debug.Log("设置图");
                            DownTime_text.gameObject.SetActive(true);
                            DownTime_text.text = "今日打工次数以用完！";
                            tootipImage.gameObject.SetActive(false);
                            SetGoActive(HomeMainPlane.hongdian3, false);
                        }
                        isfresh = true;

                    }
                }
            }
            else
            {
                GameManager.IsHaveWifi = false;
            }

            // Runs on every tick, online or not, so Withdrawbut follows connectivity within about
            // a second.
            UnityDoDesSingle<UIManager>.Get.GetPanel<HomeMainPlane>().Withdrawbut.gameObject.SetActive(GameManager.IsHaveWifi);
            yield return new WaitForSeconds(1f);
        }
    }
    HomeMainPlane HomeMainPlane
    {
        get
        {
            if (homeMainPlane == null)
            {
                homeMainPlane = UnityDoDesSingle<UIManager>.Get.GetPanel<HomeMainPlane>();
            }
            return homeMainPlane;
        }
    }
    /// <summary>
    /// Calls SetActive only when the state differs, so the per-second loop does not reapply the
    /// same state.
    /// </summary>
    void SetGoActive(GameObject go, bool iskai = true)
    {
        if (go.activeSelf != iskai)
        {
            go.gameObject.SetActive(iskai);
        }
    }
    /// <summary>
    /// Draws the idle view from goWorkNum alone. When jobs remain it shows the work icon with
    /// hongdian3 on; otherwise it shows the used-up text with hongdian3 off.
    /// </summary>
    void Refresh()
    {
        if (GoWorkModel.goWorkNum > 0)
        {
            tootipImage.sprite = icon[0];
            tootipImage.SetNativeSize();
            tootipImage.gameObject.SetActive(true);
            DownTime_text.gameObject.SetActive(false);
            SetGoActive(HomeMainPlane.hongdian3, true);
        }
        else
        {
            Debug.Log("设置图");
            DownTime_text.gameObject.SetActive(true);
            DownTime_text.text = "今日打工次数以用完！";
            tootipImage.gameObject.SetActive(false);
            SetGoActive(HomeMainPlane.hongdian3, false);
        }
    }
    public override void Init()
    {
        base.Init();
        goWork_but.onClick.AddListener(GoWork);
        back.onClick.AddListener(() =>
        {
            UnityDoDesSingle<UIManager>.Get.HideUI<GoWorkPanle>();
        });
        Refresh();
    }
    /// <summary>
    /// Holds two separate checks: the first starts a job when none runs and jobs remain, and the
    /// second claims the reward once UpdateGame has set isget.
    /// </summary>
    public void GoWork()
    {
        if (!GoWorkModel.isWork && GoWorkModel.goWorkNum > 0)
        {
            if (!GameManager.IsHaveWifi)
            {
                Tooltip.ShowTooltip("此功能暂未开启");
                return;
            }
            // The current time arrives through a coroutine callback, so the job starts there, not
            // during this call.
            StartCoroutine(UnityDoDesSingle<OffLineTimer>.Get.GetCurrtime((d) =>
            {
                // Checked again because a second tap can start another request before this
                // callback runs. Without the check, goWorkNum would drop twice for one job.
                if (GoWorkModel.isWork) return;
                var currtime = d;
                // Stored with ToString and read back with Convert.ToDateTime, so both sides use
                // the current culture's format.
                GoWorkModel.Accomplish = currtime.AddSeconds(WorkTime).ToString();
                // 去打工 
                GoWorkModel.isWork = true;
                var subtime = System.Convert.ToDateTime(GoWorkModel.Accomplish).Subtract(currtime);
                Debug.Log("去打工了 ");
                DownTime_text.gameObject.SetActive(true);
                DownTime_text.text = TimeConversion((float)subtime.TotalSeconds) + "后可领取";
                tootipImage.gameObject.SetActive(false);
                SetGoActive(HomeMainPlane.hongdian3, false);
                // The count drops only when a job actually starts. Saving right away keeps the
                // running job across a restart.
                GoWorkModel.goWorkNum -= 1;
                isfresh = false;
                Save();
            }));


        }
        // The ad's success callback clears isget and isWork in memory. The Accomplish reset and
        // the save happen in AwardPanel's GetAction.
        if (isget)
        {
            UnityDoDesSingle<StatisticsManager>.Get.SetEventId(StatisticsConfig.EventId.TimeJobVideo); UnityDoDesSingle<AdManager>.Get.ShowRewardAd(() =>
       {
           isget = false;
           GoWorkModel.isWork = false;
           UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(new AwardPanelData { hbMoney = GameManager.GoWordAward, getEnmu = GetEnmu.Direct, GetAction = (hb) => {
               GoWorkModel.isWork = false;
               GoWorkModel.Accomplish = "2020-11-18 11:13:36";
               Save();

           } });
           Refresh();

       },false);
        }
    }
    /// <summary>
    /// Formats seconds as minutes:seconds with no hours part. For example, 3725.7 gives
    /// (int)(3725.7/60) = 62 minutes and 3725 % 60 = 5 seconds, so 62:05.
    /// </summary>
    string TimeConversion(float num)
    {
        return string.Format("{0}:{1}", (int)(num / 60), ((int)num % 60).ToString("00"));
    }
    void Save()
    {
        JsonTool.Save(UnityDoDesSingle<GameDataManager>.Get.GoWorkModel);
    }
}

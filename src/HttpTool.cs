/*
 * Sends the game's requests to its backend server and applies the replies to local game state.
 * Most public methods take a prepared HttpControl from HttpPostListConfig, put a LitJson-built
 * JSON body in its content, attach an OnCompleted handler that parses the reply string, and then
 * start HttpRank to run the request. Replies mostly update GameDataManager's GameDataModel and
 * persist it with JsonTool.Save, or push ad and reward settings into AdManager and GameManager.
 * GetPassportNow fills the Passport field that PostVerify later sends. WXSion's reply handler
 * chains into UploadingGameData, WXGetIcon and WXQuery.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Singleton component; the coroutines started here run on this MonoBehaviour, so requests stop if
/// its GameObject is destroyed or disabled.
/// </summary>
public class HttpTool : UnityDoDesSingle<HttpTool>
{
    /// <summary>
    /// 刷新微信用户数据
    /// </summary>
    public Action<string, Texture> refreshWxData;

    /// <summary>
    /// Backing field for GetgameData; it stays null until that property is first read.
    /// </summary>
    private HttpControl getgameData;

    //看广告刷新次数
    public Action<int> RefreshAdNumView;
    public Action<bool> RefMaxQuan;
    /// <summary>
    /// Filled by GetPassportNow and sent by PostVerify. It stays empty until a passport reply
    /// succeeds, so a PostVerify before that sends an empty passport.
    /// </summary>
    private string Passport = "";
    #region 新方法
    /// <summary>
    /// Starts SendMsg on every control, then checks them once per frame. It invokes action and ends
    /// as soon as any one control reports GetIsWancheng, so with several controls it does not wait
    /// for all of them. With an empty array it keeps yielding every frame and never invokes action.
    /// </summary>
    public IEnumerator HttpRank(Action action = null, params HttpControl[] post)
    {
        for (int i = 0; i < post.Length; i++) StartCoroutine(post[i].SendMsg());
        while (true)
        {
            foreach (var item in post)
            {
                if (item.GetIsWancheng)
                {
                    action?.Invoke();
                    yield break;
                }
            }
            yield return 0;
        }
    }

    /// <summary>
    /// Same polling as HttpRank, but each control runs GetIcon() with no callback instead of
    /// SendMsg.
    /// </summary>
    public IEnumerator HttpTextureRank(Action action = null, params HttpControl[] post)
    {
        for (int i = 0; i < post.Length; i++) StartCoroutine(post[i].GetIcon());
        while (true)
        {
            foreach (var item in post)
            {
                if (item.GetIsWancheng)
                {
                    action?.Invoke();
                    yield break;
                }
            }
            yield return 0;
        }
    }
    /// <summary>
    /// 上传红包余额
    /// </summary>
    public void UploadingHbMoney(int HBMoney)
    {

        // Sends the single field Diamond. The request starts without a completion handler being
        // set here, so nothing in this method reads the reply.
        HttpControl _httpControl = HttpPostListConfig.WXSetHBMoney;


        JsonData _jsonData = new JsonData()
        {
            ["Diamond"] = HBMoney
        };

        Debug.Log(_jsonData.ToJson());
        Debug.Log("上传红包数据");

        _httpControl.content = _jsonData.ToJson();
        StartCoroutine(HttpRank(null, _httpControl));
    }
    /// <summary>
    /// 上传游戏数据
    /// </summary>
    public void UploadingGameData(JsonData data)
    {
        Debug.Log("上传数据::" + data.ToJson());

        // Goes to the same WXSetHBMoney entry as UploadingHbMoney, but with the full game-data
        // object as the body.
        HttpControl _httpControl = HttpPostListConfig.WXSetHBMoney;

        _httpControl.content = data.ToJson();
        StartCoroutine(HttpRank(null, _httpControl));
    }
    /// <summary>
    /// 上传游戏数据
    /// </summary>
    public void UploadingGameData()
    {
        // Level is turned into a string by the + "" concatenation, while Diamond and Life stay
        // numeric. Life carries the withdrawal count WithdrawNum.
        JsonData _jsonData = new JsonData()
        {
            ["Level"] = UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade + "", //关卡
            ["Diamond"] = UnityDoDesSingle<GameDataManager>.Get.HbMoney,//钻石
            ["Life"] = UnityDoDesSingle<GameDataManager>.Get.GameDataModel.WithdrawNum,//提现次数
        };

        UploadingGameData(_jsonData);
    }


    /// <summary>
    /// 查看后台账户数据
    /// </summary>
    public void GetGameData(Action<string> action)
    {

        // The raw reply string goes straight to the caller's action without any parsing here.
        HttpControl _httpControl = HttpPostListConfig.GetGameData;
        _httpControl.incident.OnCompleted = action;
        StartCoroutine(HttpRank(null, _httpControl));
    }

    /// <summary>
    /// 微信支付
    /// </summary>
    /// <param name="fee"></param>
    public void WXPay(int fee, Action<int> succeedaction = null)
    {
        HttpControl _httpControl = HttpPostListConfig.WXPay;

        JsonData _jsonData = new JsonData()
        {
            ["appid"] = "YOUR_WX_APP_ID",
            ["pay_order_no"] = string.Format("JFMNQ{0}{1}", Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds), UnityEngine.Random.Range(0, 99)),
            ["fee"] = fee,
            ["desc"] = Application.productName
        };

        _httpControl.content = _jsonData.ToJson();

        _httpControl.incident.OnCompleted = (s) =>
        {
            JsonData _jsonData1 = JsonMapper.ToObject(s);
            // A message of ok passes the requested fee, not a value from the reply, to
            // succeedaction. Any other message is shown to the player as a tooltip.
            if (_jsonData1["message"]+"" == "ok")
            {
                succeedaction?.Invoke(fee);
            }
            else
            {
                Tooltip.ShowTooltip(_jsonData1["message"]+"");
            }
        };
        StartCoroutine(HttpRank(null, _httpControl));
    }

    /// <summary>
    /// 微信提现数据查询
    /// </summary>
    public void WXQuery(Action<List<query>> action = null)
    {
        // A new list is built on each call and handed to action only when the reply says ok;
        // otherwise action is never invoked.
        List<query> queries = new List<query>();
        HttpControl _httpControl = HttpPostListConfig.WXquery;
        _httpControl.incident.OnCompleted = (s) =>
        {
            float total = 0;
            JsonData _jsonData = JsonMapper.ToObject(s);
            if (_jsonData["message"].ToString() == "ok")
            {
                // Each list entry must have a fee that parses as an integer, or int.Parse throws
                // and nothing after it in this handler runs. The fees are also summed as floats;
                // for example, entries of 30 and 50 store a totalMoney of 80.
                for (int i = 0; i < _jsonData["data"]["list"].Count; i++)
                {
                    queries.Add(new query()
                    {
                        fee = int.Parse(_jsonData["data"]["list"][i]["fee"].ToString()),//每次金额
                        time_fmt = _jsonData["data"]["list"][i]["time_fmt"].ToString()//时间
                    });
                    total += float.Parse(_jsonData["data"]["list"][i]["fee"].ToString());
                }

                UnityDoDesSingle<GameDataManager>.Get.GameDataModel.totalMoney = total;
                JsonTool.Save(UnityDoDesSingle<GameDataManager>.Get.GameDataModel);
                action?.Invoke(queries);
            }
        };
        StartCoroutine(HttpRank(null, _httpControl));
    }

    /// <summary>
    /// 微信图标拉取
    /// </summary>
    public void WXGetIcon(string url, Action<Texture> action = null)
    {

        // Uses a new HttpControl for each URL and runs GetIcon directly with a callback, without
        // going through HttpRank.
        HttpControl _httpControl = new HttpControl(url);
        StartCoroutine(_httpControl.GetIcon((t) =>
        {
            action?.Invoke(t);
        }));
    }

    /// <summary>
    /// 微信登入
    /// </summary>
    public void WXSion(string code, Action action = null)
    {

        // The login body carries the app id, the caller's code and a fixed os value of android.
        JsonData _jsonData = new JsonData();
        _jsonData["appid"] = "YOUR_WX_APP_ID";
        _jsonData["code"] = code;
        _jsonData["os"] = "android";

        HttpControl _httpControl = HttpPostListConfig.WXLoin;
        _httpControl.content = _jsonData.ToJson();

        _httpControl.incident.OnCompleted = (data) =>
        {
            // Every field read below must exist and parse in the reply. A failure part way leaves
            // the earlier fields written and skips the rest, including the save and the follow-up
            // requests.
            UnityDoDesSingle<GameDataManager>.Get.isone = true;
            JsonData _jsonData1 = JsonMapper.ToObject(data);

            //登入
            UnityDoDesSingle<GameDataManager>.Get.GameDataModel.Token = _jsonData1["data"]["token"].ToString();
            UnityDoDesSingle<GameDataManager>.Get.GameDataModel.WxName = _jsonData1["data"]["nickname"].ToString();
            UnityDoDesSingle<GameDataManager>.Get.GameDataModel.WxIconUrl = _jsonData1["data"]["avatar"].ToString();
            Debug.Log("登入后获取的关卡::::" + _jsonData1["data"]["game_data"]["Level"]);//登入后获取的关卡
            Debug.Log("登入后获取的钱::::" + _jsonData1["data"]["game_data"]["Diamond"]);//登入后获取的钱
            //提现次数
            UnityDoDesSingle<GameDataManager>.Get.GameDataModel.WithdrawNum = int.Parse(_jsonData1["data"]["game_data"]["Life"].ToString());

            //今日提现次数
            UnityDoDesSingle<GameDataManager>.Get.GameDataModel.DayWithdrawNum = int.Parse(_jsonData1["data"]["game_data"]["WithdrawalCntToday"].ToString());
            Debug.Log("今日体现次数" + UnityDoDesSingle<GameDataManager>.Get.GameDataModel.DayWithdrawNum);
            Debug.Log("总共提现次数++++++++++" + UnityDoDesSingle<GameDataManager>.Get.GameDataModel.WithdrawNum);

            //看视频次数
            JsonData advJd = _jsonData1["data"];
            UnityDoDesSingle<GameDataManager>.Get.GameDataModel.csjCbk = int.Parse(advJd["video_times_csj_cb"].ToString());
            // AdSunNum is the sum of seven per-platform view counters. video_times_csj_cb goes
            // only into csjCbk and is not part of the sum.
            UnityDoDesSingle<GameDataManager>.Get.GameDataModel.AdSunNum = int.Parse(advJd["video_times_csj"].ToString()) + int.Parse(advJd["video_times_solnenex"].ToString()) + int.Parse(advJd["video_times_ylh"].ToString()) + int.Parse(advJd["video_times_ks"].ToString()) + int.Parse(advJd["video_times_sig"].ToString()) + int.Parse(advJd["video_times_oneway"].ToString()) + int.Parse(advJd["video_times_klevin"].ToString());
            Debug.Log("PostVerify:总共观看广告次数" + UnityDoDesSingle<GameDataManager>.Get.GameDataModel.AdSunNum);

            // A server Diamond of 0 keeps the local HbMoney and marks the user as new. In both
            // branches UploadingGameData then sends the local Level, HbMoney and WithdrawNum back
            // to the server.
            if (_jsonData1["data"]["game_data"]["Diamond"] + "" != "0")
            {
                UnityDoDesSingle<GameDataManager>.Get.HbMoney = int.Parse(_jsonData1["data"]["game_data"]["Diamond"] + "");
                // This HasWithdrawal value is replaced straight away by the Level check below, so
                // IsOldUser ends up true exactly when Level is non-empty.
                UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsOldUser = int.Parse(_jsonData1["data"]["game_data"]["HasWithdrawal"] + "") == 1 ? true : false;
                if (!string.IsNullOrEmpty(_jsonData1["data"]["game_data"]["Level"] + ""))
                {
                    UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsOldUser = true;
                    Debug.Log("不是空");
                }
                else
                {
                    UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsOldUser = false;
                    Debug.Log("是空");
                }
                JsonTool.Save(UnityDoDesSingle<GameDataManager>.Get.GameDataModel);
                UploadingGameData();
            }
            else
            {
                UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsOldUser = false;
                UploadingGameData();
            }
            Debug.Log($"{UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsOldUser}  是不是老用户啊");
            JsonTool.Save(UnityDoDesSingle<GameDataManager>.Get.GameDataModel);
            // The avatar is fetched from the URL stored above; refreshWxData fires only when the
            // texture arrives.
            WXGetIcon(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.WxIconUrl, (t) =>
            {
                UnityDoDesSingle<GameDataManager>.Get.WxIcon = t;
                refreshWxData?.Invoke(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.WxName, UnityDoDesSingle<GameDataManager>.Get.WxIcon);
            });

            WXQuery();
            // Runs right after starting the icon and withdrawal-history requests, not after they
            // finish, so WxIcon and totalMoney may still hold old values inside action.
            action?.Invoke();
        };
        StartCoroutine(HttpRank(null, _httpControl));
    }
    #endregion

    /// <summary>
    /// 获取红包余额
    /// </summary>
    private HttpControl GetgameData
    {
        get
        {
            // Reads HttpPostListConfig.GetGameData only once and keeps returning that same object
            // afterwards.
            if (getgameData == null)
            {

                getgameData = HttpPostListConfig.GetGameData;
            }
            return getgameData;
        }
    }
    public void GetGameData()
    {

    }

    public void GetHbMoney(Action<int> action = null)
    {
        // The cached control is reused, so each call replaces the completion handler set by the
        // previous call.
        GetgameData.incident.OnCompleted = (data) =>
        {
            JsonData _jsonData = JsonMapper.ToObject(data);
            // A Diamond value that does not parse as an integer is swallowed by the catch, and
            // action is simply not invoked.
            try
            {
                if (_jsonData["data"]["Diamond"] + "" != "" && _jsonData["data"]["Diamond"] + "" != "")
                {
                    action?.Invoke(int.Parse(_jsonData["data"]["Diamond"] + ""));
                }
            }
            catch (Exception)
            {
            }
        };
        StartCoroutine(HttpRank(null, GetgameData));
    }

    /// <summary>
    /// 网络数据拉取,请求更新数据
    /// </summary>
    public void RefreshWebData(Action action = null)
    {

        HttpControl _httpControl = HttpPostListConfig.GetGameConfigData;

        _httpControl.incident.OnCompleted = (data) =>
        {
            Debug.Log("获网络数据" + data);
            JsonData _jsonData = JsonMapper.ToObject(data);
            Debug.Log("获网络数据" + _jsonData["status"]);
            // Only an ok message applies settings, but action below runs either way, unless one of
            // the int.Parse calls throws first.
            if (_jsonData["message"] + "" == "ok")
            {
                _jsonData = _jsonData["data"];
                // The eight ad platforms are passed in the same order to all three setters: tt,
                // wn, gdt, ks, sig, ow, kv, topon. Ranks come from the server starting at 1 and
                // are shifted to start at 0; for example, ttRank 1 becomes 0.
                UnityDoDesSingle<AdManager>.Get.SetRank(int.Parse(_jsonData["ttRank"] + "") - 1, int.Parse(_jsonData["wnRank"] + "") - 1, int.Parse(_jsonData["gdtRank"] + "") - 1, int.Parse(_jsonData["ksRank"] + "") - 1, int.Parse(_jsonData["sigRank"] + "") - 1, int.Parse(_jsonData["owRank"] + "") - 1, int.Parse(_jsonData["kvRank"] + "") - 1, int.Parse(_jsonData["toponRank"] + "") - 1);
                UnityDoDesSingle<AdManager>.Get.SetEachNum(int.Parse(_jsonData["ttNum"] + ""), int.Parse(_jsonData["wnNum"] + ""), int.Parse(_jsonData["gdtNum"] + ""), int.Parse(_jsonData["ksNum"] + ""), int.Parse(_jsonData["sigNum"] + ""), int.Parse(_jsonData["owNum"] + ""), int.Parse(_jsonData["kvNum"] + ""), int.Parse(_jsonData["toponNum"] + ""));
                UnityDoDesSingle<AdManager>.Get.SetMaxTime(int.Parse(_jsonData["ttTime"] + ""), int.Parse(_jsonData["wnTime"] + ""), int.Parse(_jsonData["gdtTime"] + ""), int.Parse(_jsonData["ksTime"] + ""), int.Parse(_jsonData["sigTime"] + ""), int.Parse(_jsonData["owTime"] + ""), int.Parse(_jsonData["kvTime"] + ""), int.Parse(_jsonData["toponTime"] + ""));
                try
                {
                    // If jfCoin is missing or not an integer, the catch leaves MaxHbMoney at its
                    // previous value.
                    UnityDoDesSingle<GameDataManager>.Get.MaxHbMoney = int.Parse(_jsonData["jfCoin"] + "");
                }
                catch (Exception)
                {
                }

            }
            action?.Invoke();
        };
        StartCoroutine(HttpRank(null, _httpControl));
    }
    /// <summary>
    /// 刷新各任务 走马灯出错导量是否能显示之类的
    /// </summary>
    public void RefreshWebDownLoadTaskData()
    {
        // Reads the same config entry as RefreshWebData, but applies the task, reward and ad-mode
        // switches. Each block below runs only when its entry is non-null and otherwise leaves the
        // current setting in place.
        HttpControl downLoadTaskControl = HttpPostListConfig.GetGameConfigData;
        downLoadTaskControl.incident.OnCompleted = (data) =>
        {
            JsonData _jsonData = JsonMapper.ToObject(data);
            if (_jsonData["message"] + "" == "ok")
            {
                _jsonData = _jsonData["data"];
                //网络数据
                if (_jsonData["downTask"] != null)
                {
                    // downTask is dash-separated, and its first three parts are 1/0 switches for
                    // Csj, Solnenex and OneWay. For example, 1-0-1 gives true, false, true. Fewer
                    // than three parts throw an index error.
                    string[] downTaskSwitches = (_jsonData["downTask"] + "").Split('-');
                    UnityDoDesSingle<AdManager>.Get.IsCsjDownLoadTaskCanShow = int.Parse(downTaskSwitches[0]) == 1 ? true : false;
                    UnityDoDesSingle<AdManager>.Get.IsSolnenexDownLoadTaskCanShow = int.Parse(downTaskSwitches[1]) == 1 ? true : false;
                    UnityDoDesSingle<AdManager>.Get.IsOneWayDownLoadTaskCanShow = int.Parse(downTaskSwitches[2]) == 1 ? true : false;

                }
                //一个视频能获得的金币系数,视频对应金币修改
                if (_jsonData["coinFactor"] != null)
                {
                    // Clamped to the range 0 to 1, so a server value of 1.5 becomes 1 and -0.2
                    // becomes 0.
                    GameManager.coinFactor = Mathf.Clamp(float.Parse(_jsonData["coinFactor"] + ""), 0, 1);

                }
                //金币系数

                if (_jsonData["coinFactor50"] != null)
                {
                    GameManager.coinFactor50 = Mathf.Clamp(float.Parse(_jsonData["coinFactor50"] + ""), 0, 1);
                }
                //检测开关是否开启提拉页面 广告
                if (_jsonData["adUp"] != null)
                {
                    UnityDoDesSingle<AdManager>.Get.adUp = int.Parse(_jsonData["adUp"] + "") == 1 ? true : false;
                    Debug.Log(UnityDoDesSingle<AdManager>.Get.adUp ? "开启了 提拉" : "关闭了  提拉");
                }
                //开启插屏模式
                if (_jsonData["kvInter"] != null)
                {
                    UnityDoDesSingle<AdManager>.Get.kvInter = int.Parse(_jsonData["kvInter"] + "");
                }
                //开启信息流模式
                if (_jsonData["adFeed"] != null)
                {
                    UnityDoDesSingle<AdManager>.Get.adFeed = int.Parse(_jsonData["adFeed"] + "") == 1 ? true : false;
                    // The panel is shown only when the feed is on and the panel itself reports
                    // IsCanShow; when there is no instance yet, this step is skipped.
                    if (ContinuousClickHB.ins != null)
                        ContinuousClickHB.ins.SetActive(UnityDoDesSingle<AdManager>.Get.adFeed && ContinuousClickHB.ins.IsCanShow);
                }


                //开启信息流模式条数
                if (_jsonData["adFeedNum"] != null)
                {
                    UnityDoDesSingle<AdManager>.Get.adFeedNum = int.Parse(_jsonData["adFeedNum"] + "");

                }
                if (_jsonData["levelFactor"]!=null)
                {
                    // String.Split always returns at least one element, so the dictionary is
                    // always replaced here. Keys count down from the part count plus 1 to 2; for
                    // example, 5_3_2 gives 4→5, 3→3 and 2→2, so keys never repeat for Add.
                    string[] factors = (_jsonData["levelFactor"] + "").Split('_');
                    if (factors.Length != 0)
                    {
                        UnityDoDesSingle<GameDataManager>.Get.AwardMultiplicityConfig = new Dictionary<int, int>();
                    }
                    for (int i = 0; i < factors.Length; i++)
                    {
                        UnityDoDesSingle<GameDataManager>.Get.AwardMultiplicityConfig.Add(factors.Length + 1 - i, int.Parse(factors[i]));
                    }
                }
                if (_jsonData["coin5_20"] != null)
                {
                    string[] range = (_jsonData["coin5_20"] + "").Split('_');
                    // Each coin range is min_max split on an underscore and sent as tier 3, 2 or 1
                    // for the 5_20, 20_50 and 50 entries. It is skipped when GameManager.Ins is
                    // null.
                    GameManager.Ins?.SetDiamondAward(3, float.Parse(range[0]), float.Parse(range[1]));
                }
                if (_jsonData["coin20_50"] != null)
                {
                    string[] range = (_jsonData["coin20_50"] + "").Split('_');
                    GameManager.Ins?.SetDiamondAward(2, float.Parse(range[0]), float.Parse(range[1]));
                }
                if (_jsonData["coin50"] != null)
                {
                    string[] range = (_jsonData["coin50"] + "").Split('_');
                    GameManager.Ins?.SetDiamondAward(1, float.Parse(range[0]), float.Parse(range[1]));
                }

                if (_jsonData["kvTimeMax1"] != null)
                {
                    UnityDoDesSingle<GameDataManager>.Get.ykyInsMaxNum = int.Parse(_jsonData["kvTimeMax1"] + "");
                }



                if (_jsonData["kvTimeMax"] != null)
                {
                    UnityDoDesSingle<GameDataManager>.Get.ykyRewardMaxNum = int.Parse(_jsonData["kvTimeMax"] + "");
                }


                if (_jsonData["BubbleMax"] != null)
                {
                    UnityDoDesSingle<GameDataManager>.Get.BubbleEveryDayMaxNum = int.Parse(_jsonData["BubbleMax"] + "");
                }

                if (_jsonData["adsnytime"]!=null)
                {
                    GameManager.AdsnyTime = float.Parse(_jsonData["adsnytime"] + "");
                }
            }
        };
        StartCoroutine(HttpRank(null, downLoadTaskControl));
    }
    /// <summary>
    /// 刷新App更新
    /// </summary>
    public void RefreshApk()
    {
        HttpControl _httpControl = HttpPostListConfig.GetGameConfigData;

        _httpControl.incident.OnCompleted = (data) =>
        {
            JsonData _jsonData = JsonMapper.ToObject(data);
            // The status check is done by a direct int conversion, outside the try block below.
            if ((int)_jsonData["status"] == 1)
            {
                _jsonData = _jsonData["data"];
                try
                {
                    // needVersions is an underscore-separated list, and the whole string is stored
                    // in DownLoadVersion. For example, 3_5 with a current
                    // GameManager.DownLoadVersion of 5 sets the download URL and opens
                    // UpdatePanel. A repeated matching entry opens it once per match.
                    string currentNeedUpDate = _jsonData["needVersions"] + "";//需要更新的App版本号
                    Debug.Log("app版本号" + currentNeedUpDate);
                    if (!string.IsNullOrEmpty(currentNeedUpDate))
                    {
                        UnityDoDesSingle<GameDataManager>.Get.DownLoadVersion = currentNeedUpDate + "";
                        string[] versions = (currentNeedUpDate + "").Split('_');
                        for (int i = 0; i < versions.Length; i++)
                        {
                            Debug.Log("各版本号" + versions[i]);
                            if (versions[i].Equals(GameManager.DownLoadVersion.ToString()))
                            {
                                UnityDoDesSingle<GameDataManager>.Get.DownLoadApkUrl = _jsonData["zcwzqDownLoadUrl"] + "";
                                UnityDoDesSingle<UIManager>.Get.OpenUI<UpdatePanel>();
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        };
        StartCoroutine(HttpRank(null, _httpControl));
    }

   

    /// <summary>
    /// 视频完成请求数据
    /// </summary>
    public void PostVerify(int advKing)
    {

        HttpControl _httpControl = HttpPostListConfig.PostUpVerify;

        int platform;
        // Maps the caller's ad kind to the server's ad_platform: 4 and below add 1, above 4
        // subtract 1, and 4 itself is forced to 7. For example, 0 gives 1, 4 gives 7 and 6 gives
        // 5.
        if (advKing > 4)
        {
            platform = advKing - 1;
        }
        else
        {
            //广点通移动成v1
            platform = advKing + 1;
        }
        if (advKing == 4)
        {//快手
            platform = 7;
        }

        JsonData _jsonData = new JsonData()
        {
            ["passport"] = Passport,//Token令牌
            ["ad_platform"] = platform,
            ["appid"] = "YOUR_WX_APP_ID"
        };

        _httpControl.content = _jsonData.ToJson();
        _httpControl.incident.OnCompleted = (s) =>
        {
            JsonData _jsonData_0 = JsonMapper.ToObject(s);//字符串转Json数据
            // On status 1 the view counters are rebuilt exactly as in the WXSion handler,
            // EveryDayMaxAdNum is set, the model is saved and RefreshAdNumView is notified. Any
            // other status only logs the message.
            if (int.Parse(_jsonData_0["status"] + "") == 1)
            {//发送返回 成功指定标 值=1
                JsonData _jsonData1 = _jsonData_0["data"];
                UnityDoDesSingle<GameDataManager>.Get.GameDataModel.csjCbk = int.Parse(_jsonData1["video_times_csj_cb"].ToString());
                UnityDoDesSingle<GameDataManager>.Get.GameDataModel.AdSunNum = int.Parse(_jsonData1["video_times_csj"].ToString()) + int.Parse(_jsonData1["video_times_solnenex"].ToString()) + int.Parse(_jsonData1["video_times_ylh"].ToString()) + int.Parse(_jsonData1["video_times_ks"].ToString()) + int.Parse(_jsonData1["video_times_sig"].ToString()) + int.Parse(_jsonData1["video_times_oneway"].ToString()) + int.Parse(_jsonData1["video_times_klevin"].ToString());//广告看的次数

                Debug.Log("PostVerify:总共观看广告次数" + UnityDoDesSingle<GameDataManager>.Get.GameDataModel.AdSunNum);
                Debug.Log("PostVerify:总共观看广告次数" + UnityDoDesSingle<GameDataManager>.Get.GameDataModel.AdSunNum);
                Debug.Log("这次看的广告ID" + platform + "令牌返回数据" + s);
                //每日上限
                GameManager.EveryDayMaxAdNum = int.Parse(_jsonData1["max_verifies_per_day"] + "");

                JsonTool.Save(UnityDoDesSingle<GameDataManager>.Get.GameDataModel);
                RefreshAdNumView?.Invoke(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.AdSunNum);
                Debug.Log("上传成功");
            }
            else
            {
                Debug.Log("上传令牌失败：" + JsonMapper.ToObject(s)["message"]);
            }
        };
        StartCoroutine(HttpRank(null, _httpControl));
    }

    /// <summary>
    /// 获取令牌
    /// </summary>
    public void GetPassportNow()
    {

        // Without a login Token, no passport request is made and Passport keeps its current value.
        if (string.IsNullOrEmpty(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.Token))
        {
            return;
        }

        HttpControl _httpControl = HttpPostListConfig.Passport;
        JsonData _jsonData = new JsonData();
        _jsonData["expire_in"] = 18;
        _httpControl.content = _jsonData.ToJson();


        _httpControl.incident.OnCompleted = (data) =>
        {
            JsonData _jsonData1 = JsonMapper.ToObject(data);

            // Passport is overwritten only when the status is the string 1 and the returned
            // passport is non-empty; any other reply leaves the previous passport.
            if (_jsonData1["status"] + "" == "1" && _jsonData1["data"]["passport"] + "" != "" && _jsonData1["data"]["passport"] + "" != "")
            {
                int thisStatus = int.Parse(_jsonData1["status"] + "");
                if (thisStatus == 1)
                {
                    Passport = _jsonData1["data"]["passport"] + "";
                    Debug.Log("获取到的令牌");
                }
                if (thisStatus >= 400)
                {
                    Debug.Log("你的网络不给力，请重试！");

                }

            }
        };
        StartCoroutine(HttpRank(null, _httpControl));
    }

    /// <summary>
    /// 判断是否能提现
    /// </summary>
    public void GetWxIsWithdrawal(bool isSum = false, Action action = null, bool isreturn = false)
    {
        HttpControl _httpControl = HttpPostListConfig.GetGameData;
        _httpControl.incident.OnCompleted = (data) =>
        {
            JsonData _jsonData = JsonMapper.ToObject(data);
            // DayWithdrawNum is refreshed on every call, but the total WithdrawNum only when isSum
            // is true. The model is saved before action runs.
            UnityDoDesSingle<GameDataManager>.Get.GameDataModel.DayWithdrawNum = int.Parse(_jsonData["data"]["WithdrawalCntToday"].ToString());
            Debug.Log(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.DayWithdrawNum);

            if (isSum)
            {
                //提现次数
                UnityDoDesSingle<GameDataManager>.Get.GameDataModel.WithdrawNum = int.Parse(_jsonData["data"]["Life"].ToString());
                Debug.Log("提现总次数" + UnityDoDesSingle<GameDataManager>.Get.GameDataModel.WithdrawNum);
            }

            JsonTool.Save(UnityDoDesSingle<GameDataManager>.Get.GameDataModel);
            action?.Invoke();
        };
        StartCoroutine(HttpRank(null, _httpControl));
    }

    /// <summary>
    /// 获取提现次数
    /// </summary>
    public void GetWxWithdrawNum()
    {
        // Like GetWxIsWithdrawal with isSum, but it updates only the total WithdrawNum and gives
        // no callback.
        HttpControl _httpControl = HttpPostListConfig.GetGameData;
        _httpControl.incident.OnCompleted = (data) =>
        {
            JsonData _jsonData = JsonMapper.ToObject(data);

            UnityDoDesSingle<GameDataManager>.Get.GameDataModel.WithdrawNum = int.Parse(_jsonData["data"]["Life"].ToString());
            Debug.Log("提现总次数" + UnityDoDesSingle<GameDataManager>.Get.GameDataModel.WithdrawNum);
            JsonTool.Save(UnityDoDesSingle<GameDataManager>.Get.GameDataModel);
        };
        StartCoroutine(HttpRank(null, _httpControl));
    }

    /// <summary>
    /// Sent as the app field by sendADTT and sendTTcb.
    /// </summary>
    private const string AppAbbr = "lywy";
    /// <summary>
    /// 广告统计登入
    /// </summary>
    public void AdSLogin()
    {

        // Registers only once. Once AdToken is stored, this method sends nothing.
        if (string.IsNullOrEmpty(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.AdToken))
        {

            HttpControl _httpControl = HttpPostListConfig.NewUser;
            JsonData jd = new JsonData()
            {
                ["device_id"] = Tool.GetAppDevice_id(),
                ["channel"] = Tool.GetChannelName()
            };
            _httpControl.content = jd.ToJson();
            _httpControl.incident.OnCompleted = (data) =>
            {
                // Checked again in the reply, so a token that was stored while this request was in
                // flight is not overwritten.
                if (string.IsNullOrEmpty(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.AdToken))
                {
                    JsonData _jsonData = JsonMapper.ToObject(data);

                    if (_jsonData["status"] + "" == "1")
                    {
                        Debug.Log("获取到的广告Token");

                        UnityDoDesSingle<GameDataManager>.Get.GameDataModel.AdToken = _jsonData["data"]["token"] + "";
                        JsonTool.Save(UnityDoDesSingle<GameDataManager>.Get.GameDataModel);
                    }
                }
            };
            StartCoroutine(HttpRank(null, _httpControl));
        }
    }

    /// <summary>
    /// 广告统计发送
    /// </summary>
    public void SendAds()
    {
        // Sends whatever AdToken holds, which is empty if AdSLogin has not yet stored one. The
        // reply is only logged.
        HttpControl _httpControl = HttpPostListConfig.Incview;
        JsonData jd = new JsonData()
        {
            ["token"] = UnityDoDesSingle<GameDataManager>.Get.GameDataModel.AdToken
        };
        _httpControl.content = jd.ToJson();
        Debug.Log("广告统计发送");

        _httpControl.incident.OnCompleted = (data) =>
        {
            Debug.Log("广告统计发送成功");
        };
        StartCoroutine(HttpRank(null, _httpControl));
    }



    /// <summary>
    /// 推荐位刷新
    /// </summary>
    public void GetRecommendWebData(Action<RecommendDataModel> action)
    {
        HttpControl _httpControl = HttpPostListConfig.Recommend;

        _httpControl.incident.OnCompleted = (data) =>
        {
            // The reply is mapped straight onto RecommendDataModel by LitJson's typed ToObject,
            // without a status check.
            RecommendDataModel _jsonData = JsonMapper.ToObject<RecommendDataModel>(data);

            action?.Invoke(_jsonData);
        };
        StartCoroutine(HttpRank(null, _httpControl));
    }

    public void GetDownLoadTaskConfig()  //导量广告开关
    {
        // Sets the switches locally without a request and leaves OneWay untouched. A later
        // RefreshWebDownLoadTaskData reply with downTask overrides all three.
        UnityDoDesSingle<AdManager>.Get.IsCsjDownLoadTaskCanShow = true;
        UnityDoDesSingle<AdManager>.Get.IsSolnenexDownLoadTaskCanShow = true;
    }

    /// <summary>
    /// 点击看视频回调
    /// </summary>
    public void sendADTT()
    {

        Debug.Log("sendADTT 头条投放回调  ");

        HttpControl sendADTT = HttpPostListConfig.sendADTT;

        // Sends the device identifiers, app abbreviation and channel. The reply is only logged.
        JsonData _jsonData = new JsonData()
        {
            ["imei"] = Tool.getIMEI(),
            ["oaid"] = Tool.getOAID(),
            ["androidid"] = Tool.getAndroidID(),
            ["app"] = AppAbbr,
            ["channel"] = Tool.GetChannelName()
        };

        sendADTT.content = _jsonData.ToJson();
        sendADTT.incident.OnCompleted = (data) =>
        {
            Debug.Log("看视频统计，头条转化后台  " + data);
        };

        StartCoroutine(HttpRank(null, sendADTT));
    }


    /// <summary>
    /// 发送投放事件
    /// </summary>
    public void sendTTcb(int eventType)
    {
        Debug.Log("sendTTcb 头条投放回调  " + eventType + ":" + Tool.getOAID());
        HttpControl sendKeyAction = HttpPostListConfig.sendKeyAction;

        // Same body as sendADTT plus the caller's event number, sent to the sendKeyAction entry.
        JsonData _jsonData = new JsonData()
        {
            ["imei"] = Tool.getIMEI(),
            ["oaid"] = Tool.getOAID(),
            ["androidid"] = Tool.getAndroidID(),
            ["event"] = eventType,
            ["app"] = AppAbbr,
            ["channel"] = Tool.GetChannelName()
        };

        sendKeyAction.content = _jsonData.ToJson();
        sendKeyAction.incident.OnCompleted = (data) =>
        {
            Debug.Log("看视频统计，头条转化后台  " + data);
        };

        StartCoroutine(HttpRank(null, sendKeyAction));
    }

    /// <summary>
    /// One withdrawal-history entry built by WXQuery: fee is parsed as an integer, and time_fmt is
    /// kept as the server's string.
    /// </summary>
    public class query
    {
        public int fee;
        public string time_fmt;
    }


}

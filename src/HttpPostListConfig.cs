/*
 * Builds preconfigured HttpControl requests for the game server endpoints and two external
 * callback endpoints. Most entries are properties that return a new HttpControl on each read. Each
 * read takes the current Token from GameDataManager at that moment, so a token set after login is
 * picked up. GetTimestamp is instead a static field, created once and shared by every caller.
 */
using LitJson;
using UnityEngine.Networking;

public class HttpPostListConfig
{
    /// <summary>
    /// Every server endpoint is this base followed by a relative path.
    /// </summary>
    const string UrlTop = "https://api.example:15003/";

    ///获取游戏数据
    public static HttpControl GetGameData { get { return new HttpControl(UrlTop + "v2/game/data/get", getjson.ToJson(), UnityDoDesSingle<GameDataManager>.Get.GameDataModel.Token); } }

    ///获取游戏配置数据
    public static HttpControl GetGameConfigData { get { return new HttpControl(UrlTop+ "conf/get/lywy", getjson.ToJson(), UnityDoDesSingle<GameDataManager>.Get.GameDataModel.Token); } }

    /// <summary>
    /// Only GetGameData and GetGameConfigData send this as their body; the rest pass an empty
    /// string, so SendMsg sends them with no body.
    /// </summary>
    static JsonData getjson = new JsonData()
    {
        ["appid"] = "YOUR_WX_APP_ID"
    };

    //请求微信头像
    public static HttpControl WXIcon { get { return new HttpControl(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.WxIconUrl); } }

    ///向微信后台请求登录，获取基础数据
    public static HttpControl WXLoin { get { return new HttpControl(UrlTop + "v2/wx/app/login","", UnityDoDesSingle<GameDataManager>.Get.GameDataModel.Token); } }

    ///向服务器请求存储玩家数据
    public static HttpControl WXSetHBMoney { get { return new HttpControl(UrlTop + "v2/game/data/set", "", UnityDoDesSingle<GameDataManager>.Get.GameDataModel.Token); } }

    ///向服务器提交支付
    public static HttpControl WXPay { get { return new HttpControl(UrlTop + "v8/qywx/pay", "", UnityDoDesSingle<GameDataManager>.Get.GameDataModel.Token); } }

    ///向服务器申请订单查询
    public static HttpControl WXquery { get { return new HttpControl(UrlTop + "v2/qywx/query", "", UnityDoDesSingle<GameDataManager>.Get.GameDataModel.Token); } }

    /// 发送广告adivid
    public static HttpControl PostUpVerify { get { return new HttpControl(UrlTop + "passport/verify", "", UnityDoDesSingle<GameDataManager>.Get.GameDataModel.Token); } }

    /// <summary>
    /// 充值返回
    /// </summary>
    public static HttpControl Passport { get { return new HttpControl(UrlTop + "passport", "", UnityDoDesSingle<GameDataManager>.Get.GameDataModel.Token); } }

    //请求时间戳
    public static HttpControl GetTimestamp = new HttpControl(UrlTop + "ts", "", "");

    /// 新用户统计
    public static HttpControl NewUser { get { return new HttpControl(UrlTop + "stat/newuser", "", ""); } }

    /// <summary>
    /// Like NewUser, this passes an empty token, so it can be sent before login.
    /// </summary>
    public static HttpControl Incview { get { return new HttpControl(UrlTop + "stat/incview", "", ""); } } //后端首页统计

    /// 获取推荐列表
    public static HttpControl Recommend { get { return new HttpControl(UrlTop + "v1/apprecommend", "", "",0); } }

    /// <summary>
    /// 发送关键行为
    /// </summary>
    public static HttpControl sendKeyAction { get { return new HttpControl("https://callback.example/oceanengine/callback.php", "", ""); } }


    /// 发送微头条任务
    public static HttpControl sendADTT { get { return new HttpControl("https://callback.example/oceanengine/count.php", "", ""); } }


}

using System;
using System.Reflection;

/// <summary>
/// 统计所需的常量
/// </summary>
    public class StatisticsConfig
    {
    //AppId
    public const string AppId = "YOUR_UMENG_APPKEY";
    /// <summary>
    /// 事件名
    /// </summary>
    public enum EventId
    {
        /// <summary>
        /// 默认值空的
        /// </summary>
        [Remark("默认值空的")]
        Empty,
        /// <summary>
        /// 提现限制弹窗激励视频
        /// </summary>
        [Remark(" 提现限制弹窗激励视频")]
        WithdrawVideo,
        /// <summary>
        /// 抽奖激励视频
        /// </summary>
        [Remark(" 抽奖激励视频")]
        LuckyDrawVideo,
        /// <summary>
        /// 签到激励视频
        /// </summary>
        [Remark(" 签到激励视频")]
        DailyCheckinVideo,
        /// <summary>
        /// 签到中在线奖励激励视频
        /// </summary>
        [Remark(" 签到中在线奖励激励视频")]
        CheckinOnlineVideo,
        /// <summary>
        /// 打工激励视频
        /// </summary>
        [Remark(" 打工激励视频")]
        TimeJobVideo,
        /// <summary>
        /// 在线红包奖励激励视频
        /// </summary>
        [Remark(" 在线红包奖励激励视频")]
        HBOnlineVideo,
        /// <summary>
        /// 升级时使用激励视频
        /// </summary>
        [Remark(" 升级时使用激励视频")]
        UpgradeVideo,
        /// <summary>
        /// 直接看视频激励视频
        /// </summary>
        [Remark(" 直接看视频激励视频")]
        TaskDirectWatchVideo,
        /// <summary>
        /// 任务多倍领取的激励视频
        /// </summary>
        [Remark(" 任务多倍领取的激励视频")]
        TaskMultiFoldVideo,
        /// <summary>
        /// 任务立即领取的激励视频
        /// </summary>
        [Remark(" 任务立即领取的激励视频")]
        TaskForcedVideo,



        /// <summary>
        /// 红包弹窗看视频
        /// </summary>
        [Remark(" 红包弹窗看视频")]
        HBVideo,

        /// <summary>
        /// 通关页面金币多倍激励视频
        /// </summary>
        [Remark(" 通关页面金币多倍激励视频")]
        PassGoldVideo,
        /// <summary>
        /// 通关页面红包币多倍激励视频
        /// </summary>
        [Remark(" 通关页面红包币多倍激励视频")]
        PassHBCoinVideo,

        /// <summary>
        /// 失败页面金币多倍激励视频
        /// </summary>
        [Remark(" 失败页面金币多倍激励视频")]
        FailGoldVideo,
        /// <summary>
        /// 离线收益的激励视频
        /// </summary>
        [Remark(" 离线收益的激励视频")]
        OfflineGoldVideo,
        /// <summary>
        /// 下载任务完成数
        /// </summary>
        [Remark(" 下载任务完成数")]
        DownLoadTaskNum,
         [Remark(" wancheng")]
        wancheng,
        /// <summary>
        /// Members without a Remark fall back to their own name in GetRemark. Umeng receives
        /// ToString, so renaming any member changes the reported event name.
        /// </summary>
        DownLoadCSJTaskNum,
        DownLoadSOLNENEXTaskNum,

        StartDownLoadTaskNum,
        StartDownLoadSOLNENEXTaskNum,
        StartDownLoadCSJTaskNum,
        /// <summary>
        /// 开始WN下载任务数
        /// </summary>
        [Remark(" 开始WN下载任务数")]
        StartDownLoadWNTaskNum,
        RedCheatSetSuccess,

        /// <summary>
        /// 看广告奖励的次数
        /// </summary>
        PromptVideo,
        /// <summary>
        /// 脑袋瓜连续点击的暗桩记录
        /// </summary>
        ContinuousClicksRedNum,

        /// <summary>
        /// 看广告奖励的次数
        /// </summary>
        KVNAdVideoNum,
        /// <summary>
        /// 过关无红包金币激励视频
        /// </summary>
        [Remark(" 过关无红包金币激励视频")]
        PassNoHBCoinRewardVideo,
        /// <summary>
        /// 失败无红包金币激励视频
        /// </summary>
        [Remark(" 失败无红包金币激励视频")]
        PassFailNoHBCoinRewardVideo
    }
}

/// <summary>
/// Valid on enum members so GetRemark can read it.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Enum)]
public class RemarkAttribute : Attribute
{
    public string Name { get; private set; }
    public RemarkAttribute(string name)
    {
        Name = name;
    }
}

public static class RemarkExtend
{

    /// <summary>
    /// Returns the Remark text, or the member name when there is no Remark. For example,
    /// HBOnlineVideo gives " 在线红包奖励激励视频", including its leading space.
    /// </summary>
    public static string GetRemark(this Enum enumValue)
    {
        System.Reflection.FieldInfo fi = enumValue.GetType().GetField(enumValue.ToString());

        if (fi.IsDefined(typeof(RemarkAttribute), true))
        {
            RemarkAttribute attribute = (RemarkAttribute)fi.GetCustomAttribute(typeof(RemarkAttribute));
            return attribute.Name;
        }

        return enumValue.ToString();
    }
}

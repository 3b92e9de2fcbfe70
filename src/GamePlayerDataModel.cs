using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class GamePlayerDataModel
{
	// 金币
	public int gold;
	//红包金额
	public int HBMoney;
	//当天购入的红包数量
	public int DayBuyHBMoney;
	public int LevelGrade;
	//当前使用到的角色索引
	public int CurrRoleIndex;
	/// <summary>
	/// 是否达到游戏当前版本的最大关卡
	/// </summary>
	public bool isMax;
	//已获得的角色Ser
	public List<RoleDataModel> RoleS;

	/// <summary>
	/// 当前看广告翻倍数据记录
	/// </summary>
	public AwardMultiplicityNum awardMultiplicityNumData;
	/// <summary>
	/// 游戏令牌
	/// </summary>
	public string Token;
	/// <summary>
	/// 广告验证令牌
	/// </summary>
	public string AdToken;
	//购买内购
	public bool IsPay;
	//是否进入过设置去好评
	public bool IsGoSetting;
	//是否领取过设置去好评奖励
	public bool IsGetSettingAward;
	public string WxName;
	public string WxIconUrl;
	/// <summary>
	/// 通过关卡数
	/// </summary>
	public int PassLevelNum;
	/// <summary>
	/// 广告观看数
	/// </summary>
	public int CsjAdNum;
	/// <summary>
	/// 优量汇观看数
	/// </summary>
	public int SolnenexAdNum;
	/// <summary>
	/// 优量合观看数
	/// </summary>
	public int YlhAdNum;
	/// <summary>
	/// 所有广告的观看总数
	/// </summary>
	public int AdSunNum;
	//记录玩家是否为老玩家
	public bool IsOldUser;
	//提现券
	public int WithdrawTicket;
	//今日获得提现券
	public int DayGetWithdrawTicket;
	//今日提现次数
	public int DayWithdrawNum;
	//今日观看普通广告次数
	public int DayLookAdSumNum;
	//今日观看多倍广告次数
	public int DayLookMultiplicityAdSumNum;

	/// <summary>
	/// 提现次数
	/// </summary>
	public int WithdrawNum;
	/// <summary>
	/// 已经完成下载任务数
	/// </summary>
	public int AccomplishDownLoadTaskNum;
    /// <summary>
    /// 累计赚取提现的钱数
    /// </summary>
    public float totalMoney;
    /// <summary>
    /// 穿山甲数据统计，对接广告接口的广告条数
    /// </summary>
    public int csjCbk;
    /// <summary>
    /// 对接广告接口展示广告的总数
    /// </summary>
    public int CsjAdSumNum;
    /// <summary>
    /// Kyy广告全部横幅次数
    /// </summary>
    public int ykyRewardNum;
    /// <summary>
    /// Kyy广告全部插屏次数
    /// </summary>
    public int ykyInsNum;
    /// <summary>
    /// 获取当前角色
    /// </summary>
    /// <returns></returns>
    public RoleDataModel GetCurrRole()
	{
		return RoleS[CurrRoleIndex];
	}
	public int GetCurrExGroup()
	{
		return (int)GameManager.Ins.LevelNumValueFormula(GetCurrRole().levelGrade);
	}
	public void AddLevelGrade(int i = 1)
	{
		LevelGrade += i;
		GetCurrRole().levelGrade += i;
	}

	public GamePlayerDataModel()
	{
		LevelGrade = 1;
		RoleS = new List<RoleDataModel>() { new RoleDataModel() };
		awardMultiplicityNumData = new AwardMultiplicityNum();
		Token = "";
		AdToken = "";
		IsPay = true;
		WxName = "找茬我最强";
		WxIconUrl = "";
	}
}
[System.Serializable]
public class AwardMultiplicityNum
{
	public int Ten = 1;
	public int Eight = 3;
	public int Six = 5;
	public int Five = 20;
	public int Sum = 100;
}

/*
 * Keeps the player's saved progress and money: gold, red-envelope money, daily ad counters, role
 * upgrades and tasks. Models are read lazily through JsonTool and written back with JsonTool.Save
 * after each change. Changes reach the UI through public System.Action fields, so the views
 * subscribe and this class pushes values to them. The weapon, speed and offline-earnings upgrades
 * either spend gold or show a reward ad, then raise the current role's stat, fire its view
 * callback and save. Every change to Gold re-checks whether the three upgrades are affordable.
 * Init pushes the starting values to the views, so listeners must be bound before it runs.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class GameDataManager : UnityDoDesSingle<GameDataManager>
{
	#region 单例
	static GameDataManager ins;
	/// <summary>
	/// On first access this creates a GameObject named GameDataManager, adds this component and
	/// caches it in ins. Later calls return the cached instance.
	/// </summary>
	public static GameDataManager Ins
	{
		get
		{
			if (ins == null)
			{
				GameObject obj = new GameObject();
				obj.name = "GameDataManager";
				ins = obj.AddComponent<GameDataManager>();
			}
			return ins;
		}
	}
	#endregion

	public bool IsOpenHB => true;
	public string DownLoadApkUrl = "http://apk.example/6666.apk";
	public string DownLoadVersion = "";
	//每日红包金额上限
	public int MaxHbMoney = 10000;
	//每日通过关卡上限
	public int MaxPassLevelNum = 60;
	//横幅次数限制
	public int ykyRewardMaxNum = 15;
	//插屏次数限制
	public int ykyInsMaxNum = 20;
	public int BubbleEveryDayMaxNum = 50;
	/// <summary>
	/// The setter writes through to the model, notifies GlodUpdateAction and saves. It then
	/// recomputes the state of all three upgrade buttons, so the gold deductions in the Up* methods
	/// refresh the buttons too.
	/// </summary>
	public int Gold
	{
		get { return GameDataModel.gold;}
		set
		{
			GameDataModel.gold = value;
			GlodUpdateAction?.Invoke(GameDataModel.gold);
			JsonTool.Save(GameDataModel);
			RefreshAddLevelOffLineEarnings();
			RefreshAddSpeed();
			RefreshAddWeapon();
		}
	}
	/// <summary>
	/// Unlike Gold, this setter saves and notifies but does not refresh any upgrade button state.
	/// </summary>
	public int HbMoney
	{
		get { return GameDataModel.HBMoney;}
		set
		{
			GameDataModel.HBMoney = value;
			HbMoneyUpdateAction?.Invoke(GameDataModel.HBMoney);
			JsonTool.Save(GameDataModel);
		}
	}

	GoWorkModel goworkmodel;
	/// <summary>
	/// The setter saves at once, unlike the GameDataModel and GameTaskModel setters, which only
	/// assign.
	/// </summary>
	public GoWorkModel GoWorkModel
	{
		get
		{
			if (goworkmodel == null)
				goworkmodel = JsonTool.Read<GoWorkModel>();
			return goworkmodel;
		}
		set
		{
			goworkmodel = value;
			JsonTool.Save(goworkmodel);
		}
	}

	GamePlayerDataModel gameDataModel;
	/// <summary>
	/// Assigning here does not persist anything; callers must call JsonTool.Save on the model
	/// themselves.
	/// </summary>
	public GamePlayerDataModel GameDataModel
	{
		get
		{
			if (gameDataModel == null)
				gameDataModel = JsonTool.Read <GamePlayerDataModel> ();
			return gameDataModel;
		}
		set
		{
			gameDataModel = value;
		}
	}
	GameTaskModel gameTaskModel;
	public GameTaskModel GameTaskModel
	{
		get
		{
			if (gameTaskModel == null)
				gameTaskModel = JsonTool.Read<GameTaskModel>();
			return gameTaskModel;
		}
		set
		{
			gameTaskModel = value;
		}
	}
	Texture wxIcon;
	public Texture WxIcon
	{
		get
		{
			// Unity's null check is also true for a destroyed texture, so the icon is reloaded
			// from Resources in that case too.
			if (wxIcon == null)
			{
				wxIcon = Resources.Load<Texture>("wxIcon");
			}
			return wxIcon;
		}
		set
		{
			wxIcon = value;
		}
	}
	/// <summary>
	/// 添加提现券
	/// </summary>
	/// <param name="num">添加的数量</param>
	/// <param name="getnum">获得的数量</param>
	public void SetWithdrawTicket(int num, int getnum = 0)
	{
	
		HttpTool.Get.RefreshAdNumView?.Invoke(num);
	}

	/// <summary>
	/// 获得的当前满了
	/// </summary>
	/// <returns></returns>
	public bool IsDayWithdrawTicketMax()
	{
		Debug.Log("今天已经获得提现券" + GameDataModel.DayGetWithdrawTicket);
		// True once today's ticket count reaches GameManager.EverydayTicketMaxNum; values at or
		// above the limit both count as full.
		return GameDataModel.DayGetWithdrawTicket >= GameManager.EverydayTicketMaxNum;
	}

	/// <summary>
	/// This returns the model's own object, so edits made through it are written out with the next
	/// save of GameDataModel.
	/// </summary>
	public AwardMultiplicityNum AwardMultiplicityNum
	{
		get {
			return GameDataModel.awardMultiplicityNumData;
		}
	}
	/// <summary>
	/// 获取广告倍数
	/// </summary>
	/// <returns></returns>
	public int GetAwardMultiplicity(out int cishu,bool isnum = false)
	{
		int multiplicity = GameManager.EveryDayMaxAdNum - GameDataModel.DayLookAdSumNum;
		Debug.Log("总可看广告次数" + multiplicity);
		if (isnum)
		{
			cishu = GameManager.EveryDayMaxAdNum - GameDataModel.DayLookAdSumNum;
			return 0;
		}
		cishu = 0;
		int sum = 0;
		// With isnum false, the loop adds up the tier counts in AwardMultiplicityConfig. The first
		// key whose running total exceeds the day's multiplied-ad count becomes the multiplier,
		// and cishu becomes the number of views left in that tier. For example, with 2 multiplied
		// views and keys visited as declared, the totals are 1, 1, 4, so the result is 8 with
		// cishu 2. Keys with a count of 0 can never be picked.
		foreach (var item in AwardMultiplicityConfig.Keys)
		{
			// 多倍广告需手动点击开启
			if (AwardMultiplicityConfig[item] == -1)
			{
				cishu = -1;
				multiplicity = item;
				break;
			}			
			sum += AwardMultiplicityConfig[item];
			if (sum > GameDataModel.DayLookMultiplicityAdSumNum)
			{
				cishu = sum - GameDataModel.DayLookMultiplicityAdSumNum;
				multiplicity = item;
				break;
			}		
		}
		// ==0表示不能再看广告了
		if (cishu == 0)
		{		
			cishu = GameManager.EveryDayMaxAdNum - GameDataModel.DayLookAdSumNum;
			return 3;
		}
		return multiplicity;
	}
	/// <summary>
	/// 广告次数减 1
	/// </summary>
	/// <param name="isMultiplicity"></param>
	public void Subtract(bool isMultiplicity)
	{
		// This records one ad view by incrementing counters. Those counters are subtracted from
		// the daily limits in GetAwardMultiplicity, which is how the remaining count goes down.
		if (isMultiplicity)
		{
			GameDataModel.DayLookMultiplicityAdSumNum++;
			Debug.Log("加一次已经多倍领取次数");
		}
		GameDataModel.DayLookAdSumNum++;
		JsonTool.Save(GameDataModel);
	}
	public void AddHb(int glod = 0)
	{
		if (!IsOpenHB)
		{
			return;
		}
		// Daily cap example: with MaxHbMoney 10000, DayBuyHBMoney 9800 and glod 500, the day total
		// becomes 10300 and only 200 is added to HbMoney. Once the day total is at or above the
		// cap, only the tooltip is shown.
		if (GameDataModel.DayBuyHBMoney < MaxHbMoney)
		{
			GameDataModel.DayBuyHBMoney += glod;
			//购买金额达到上限的时候加剩余的不足部分
			if (GameDataModel.DayBuyHBMoney > MaxHbMoney)
			{
				HbMoney += glod - (GameDataModel.DayBuyHBMoney - MaxHbMoney);
			}
			else
			{
				HbMoney += glod;
			}
			JsonTool.Save(GameDataModel);
		}
		else
		{
			Tooltip.ShowTooltip("今日可获得的红包已到上限！");
		}
	}
	public void AddGlod(int glod = 0)
	{
		// Going through the Gold setter makes the listeners and the upgrade buttons update as
		// well.
		Gold += glod;
		JsonTool.Save(GameDataModel);
	}

	public RoleUpgradeType AddLevelGrade(int i = 1)
	{
		// Reports one "play" to the task system, then raises both the overall and the current
		// role's level grade by one before saving.
		TaskManager.Get.RefreshTask(new TaskArgs() { sign = "play", amount = 1 });
		GameDataModel.AddLevelGrade(1);
		JsonTool.Save(GameDataModel);
		return RoleUpgradeType.Not;
	}

	/// <summary>
	/// 绑定升级后执行的方法
	/// </summary>
	/// <param name="type"></param>
	/// <param name="func"></param>
	public void BindRoleUpGradeAction(RoleUpgradeType type, params System.Action[] func)
	{
		// A FuncList is created per type on first bind, and each action is added to its multicast
		// delegate. Binding the same action twice makes it run twice.
		if (!RoleUpGradeActionDic.ContainsKey(type))
		{
			RoleUpGradeActionDic.Add(type, new FuncList());
		}
		for (int i = 0; i < func.Length; i++)
		{
			RoleUpGradeActionDic[type].fun += func[i];
		}
	}

	Dictionary<RoleUpgradeType, FuncList> RoleUpGradeActionDic = new Dictionary<RoleUpgradeType, FuncList>();
	public class FuncList
	{
		public System.Action fun;
	}
	/// <summary>
	/// 通关修改属性
	/// </summary>
	public void AdvanceRole()
	{
		// Stops when the current role's mayUnlockRoleId is not a key in RolesDic. Otherwise a new
		// RoleDataModel is appended and made current. Because role 4 points back to 1, the chain
		// wraps around.
		if (!RolesDic.ContainsKey(GameDataModel.GetCurrRole().GetCurrRole.mayUnlockRoleId))
		{
			return;
		}
		RoleDataModel role = new RoleDataModel() { roleId = GameDataModel.GetCurrRole().GetCurrRole.mayUnlockRoleId };
		GameDataModel.RoleS.Add(role);
		GameDataModel.CurrRoleIndex = GameDataModel.RoleS.IndexOf(role);
		AddLevelSpeedViewAction?.Invoke(
			GameDataModel.GetCurrRole().speedAttribute.level,
			GameDataModel.GetCurrRole().speedAttribute.speed,
			GameDataModel.GetCurrRole().GetNextSpeedUpgradeCost.ToString());
		AddLevelOffLineEarningsViewAction?.Invoke(
			GameDataModel.GetCurrRole().OfflineEarningsGrade,
			GameDataModel.GetCurrRole().OfflineEarningsGrade,
			GameDataModel.GetCurrRole().GetNextOfflineEarningsUpgradeCost.ToString());

		EquipWeaponViewAction?.Invoke(
			GameDataModel.GetCurrRole().EquipWeapon.grade,
			GameDataModel.GetCurrRole().EquipWeapon.grade * 2,
			GameDataModel.GetCurrRole().GetNextWeaponUpgradeCost.ToString());
		//刷新金币按钮状态
		RefreshAddLevelOffLineEarnings();
		RefreshAddSpeed();
		RefreshAddWeapon();
		// Through its setter this is the only save in the method, so the appended role is
		// persisted here. The setter also refreshes the buttons again, this time against zero
		// gold.
		Gold = 0;
	}

	public void HeroUpdateWeapon()
	{
		// Replays the weapon change from level 0 to the current grade, so EquipWeaponAction can
		// rebuild its visuals without the grade changing.
		SetWeapon(0, GameDataModel.GetCurrRole().EquipWeapon.grade);
	}

	#region 枪支系统
	/// <summary>
	/// EquipWeaponAction gets the old and new levels. EquipWeaponViewAction gets the level, twice
	/// the level, and the next upgrade cost as text.
	/// </summary>
	public System.Action<float, float> EquipWeaponAction;
	public System.Action<float, float, string> EquipWeaponViewAction;
	public System.Action<UpgradeEnum> AddWeaponRefreshState;	
	public void RefreshAddWeapon()
	{
		// The button shows unable while gold is below the next weapon cost, and goldUp otherwise.
		AddWeaponRefreshState?.Invoke(Gold < GameDataModel.GetCurrRole().GetNextWeaponUpgradeCost ? UpgradeEnum.unable : UpgradeEnum.goldUp);
	}
	public void UpWeapon(bool isAds)
	{
		
		// On the ad path, the upgrade happens only inside the reward callback, and no gold is
		// spent.
		if (isAds)
		{
			StatisticsManager.Get.SetEventId(StatisticsConfig.EventId.UpgradeVideo);
			AdManager.Get.ShowRewardAd(()=> {
				AddWeapon(1);
				RefreshAddWeapon();
			}, false);
			Debug.Log("看广告了");
			return;
		}
		if (Gold >= GameDataModel.GetCurrRole().GetNextWeaponUpgradeCost)
		{
			// The upgrade runs before the deduction, so the cost deducted is read after the grade
			// has already risen. When there is not enough gold, nothing changes.
			AddWeapon(1);
			Gold -= GameDataModel.GetCurrRole().GetCurrWeaponUpgradeCost;
		}
		Debug.Log("花钱了");
	}
	public void AddWeapon(int l = 1)
	{
		
		SetWeapon(GameDataModel.GetCurrRole().EquipWeapon.grade, GameDataModel.GetCurrRole().EquipWeapon.grade + l);
	}
	void SetWeapon(int startlevel, int level)
	{
		float oldweaponlevel = startlevel;
		float newweaponlevel = level;
		EquipWeaponAction?.Invoke(oldweaponlevel, newweaponlevel);
		// Both equipNum and grade are set to the target level, not raised by a step.
		GameDataModel.GetCurrRole().EquipWeapon.equipNum = level;
		GameDataModel.GetCurrRole().EquipWeapon.grade = level;
		EquipWeaponViewAction?.Invoke(level, level * 2, GameDataModel.GetCurrRole().GetNextWeaponUpgradeCost.ToString());
		JsonTool.Save(GameDataModel);
	}
	#endregion
	#region 角色速度
	public System.Action<float, float, string> AddLevelSpeedViewAction;
	public System.Action<UpgradeEnum> AddLevelSpeedRefreshState;
	public void RefreshAddSpeed()
	{
		// Same affordability rule as the weapon button, using the speed upgrade cost.
		AddLevelSpeedRefreshState?.Invoke(Gold < GameDataModel.GetCurrRole().GetNextSpeedUpgradeCost ? UpgradeEnum.unable : UpgradeEnum.goldUp);
	}
	public void UpSpeed(bool isAds)
	{
		if (isAds)
		{
			StatisticsManager.Get.SetEventId(StatisticsConfig.EventId.UpgradeVideo);
			AdManager.Get.ShowRewardAd(() => {
				AddLevelSpeed(1);
				RefreshAddSpeed();
			}, false);
			return;
		}
		// Checks gold against the next speed cost, upgrades, then deducts the current cost read
		// after the level change.
		if (Gold >= GameDataModel.GetCurrRole().GetNextSpeedUpgradeCost)
		{
			AddLevelSpeed(1);
			Gold -= GameDataModel.GetCurrRole().GetCurrSpeedUpgradeCost;
		}
	}
	public void AddLevelSpeed(int l = 1)
	{
		TaskManager.Get.RefreshTask(new TaskArgs() { sign = "upgrade", amount = 1 });
		// Speed is set equal to the new level, so a level of 5 gives a speed of 5.
		GameDataModel.GetCurrRole().speedAttribute.level++;
		GameDataModel.GetCurrRole().speedAttribute.speed = GameDataModel.GetCurrRole().speedAttribute.level;
		AddLevelSpeedViewAction?.Invoke(
			GameDataModel.GetCurrRole().speedAttribute.level,
			GameDataModel.GetCurrRole().speedAttribute.speed,
			GameDataModel.GetCurrRole().GetNextSpeedUpgradeCost.ToString());
		JsonTool.Save(GameDataModel);
	}
	#endregion
	#region 离线收益
	public System.Action<float, float, string> AddLevelOffLineEarningsViewAction;
	public System.Action<UpgradeEnum> AddLevelOffLineEarningsRefreshState;
	public void RefreshAddLevelOffLineEarnings()
	{
		AddLevelOffLineEarningsRefreshState?.Invoke(Gold < GameDataModel.GetCurrRole().GetNextOfflineEarningsUpgradeCost ? UpgradeEnum.unable : UpgradeEnum.goldUp);
	}
	public void UpOffline(bool isAds)
	{
		if (isAds)
		{
			StatisticsManager.Get.SetEventId(StatisticsConfig.EventId.UpgradeVideo);
			AdManager.Get.ShowRewardAd(() => {
				AddOffLineEarningsSpeed(1);
				RefreshAddLevelOffLineEarnings();
			}, false);
			return;
		}
		// Same spend order as the weapon and speed upgrades: upgrade first, then deduct the
		// current offline-earnings cost.
		if (Gold >= GameDataModel.GetCurrRole().GetNextOfflineEarningsUpgradeCost)
		{
			AddOffLineEarningsSpeed(1);
			Gold -= GameDataModel.GetCurrRole().GetCurrOfflineEarningsUpgradeCost;
		}
	}
	void AddOffLineEarningsSpeed(int l = 1)
	{
		// The view receives the grade in both of its numeric slots.
		GameDataModel.GetCurrRole().OfflineEarningsGrade++;
		AddLevelOffLineEarningsViewAction?.Invoke(
			GameDataModel.GetCurrRole().OfflineEarningsGrade,
			GameDataModel.GetCurrRole().OfflineEarningsGrade,
			GameDataModel.GetCurrRole().GetNextOfflineEarningsUpgradeCost.ToString());
		JsonTool.Save(GameDataModel);
	}
	#endregion
	//横板的摄像机长度为20.25
	float cameraOrthSize = float.MaxValue;
	float CameraOrthSize
	{
		get
		{
			// float.MaxValue marks the size as not yet computed, so it is worked out once and
			// later screen-size changes are ignored. The result is 36 minus half of 20.25 divided
			// by the aspect ratio. At 1080x1920 this gives 18; at 1080x2340 it gives 14.0625.
			if (cameraOrthSize == float.MaxValue)
			{
				float yi = 20.25f;
				float scale = Screen.width * 1f / Screen.height;
				float curryi = yi / scale;
				float curryi2 = curryi / 2;
				cameraOrthSize = 18 - (curryi2 - 18);
			}
			return cameraOrthSize;
		}
	}
	public void CameraZoomOut(Camera camera)
	{
		// Only grades above 15 zoom out. Each extra grade adds 0.7 to the size and 0.3 to Y over
		// 0.7 seconds, so grade 20 gives the base size plus 3.5 and Y -10.1.
		if (GameDataModel.GetCurrRole().EquipWeapon.grade > 15)
		{
			camera.DOOrthoSize(CameraOrthSize + (GameDataModel.GetCurrRole().EquipWeapon.grade - 15) * 0.7f, 0.7f);
			camera.transform.DOMoveY(-11.6f + (GameDataModel.GetCurrRole().EquipWeapon.grade - 15) * 0.3f, 0.7f);
		}
	}
	/// <summary>
	///   摄像机恢复
	/// </summary>
	/// <param name="camera"></param>
	/// <param name="time"></param>
	public void CameraZoomIn(Camera camera, float time = 0.7f)
	{
		// Tweens back to the cached base size and the fixed Y of -11.6, the values CameraZoomOut
		// offsets from.
		camera.DOOrthoSize(CameraOrthSize, time);
		camera.transform.DOMoveY(-11.6f, time);
	}

	/// <summary>
	/// These are read from Config on every access; nothing is copied into this class.
	/// </summary>
	Dictionary<int, TaskTest> PrincipalTaskDic { get => Config.PrincipalTaskDic; }
	Dictionary<int, TaskTest> EverydayTaskDic { get => Config.EverydayTaskDic; }
	public System.Action<int> HbMoneyUpdateAction;
	public System.Action<int> GlodUpdateAction;
	public void Init()
	{
		// Builds the "weapon" pool from the Weapon/zhuan prefab with a cap of 1000 and pre-creates
		// 100 objects, before any views are refreshed.
		GameObject weaponres= Resources.Load<GameObject>("Weapon/zhuan");
		BaseGOPool weaponpool = GOPoolManager.Get.CreatGOPool<BaseGOPool>("weapon");
		weaponpool.prefab = weaponres;
		weaponpool.maxCount = 1000;
		GOPoolManager.Get.GenerateGo("weapon", 100);
		AddLevelSpeedViewAction?.Invoke(
			GameDataModel.GetCurrRole().speedAttribute.level,
			GameDataModel.GetCurrRole().speedAttribute.speed,
			GameDataModel.GetCurrRole().GetNextSpeedUpgradeCost.ToString());
		AddLevelOffLineEarningsViewAction?.Invoke(
			GameDataModel.GetCurrRole().OfflineEarningsGrade,
			GameDataModel.GetCurrRole().OfflineEarningsGrade,
			GameDataModel.GetCurrRole().GetNextOfflineEarningsUpgradeCost.ToString());

		// The weapon view is not pushed here; only speed, offline earnings, gold and red-envelope
		// money are.
		GlodUpdateAction?.Invoke(Gold);
		HbMoneyUpdateAction?.Invoke(HbMoney);
	}
	/// <summary>
	/// EveryDataInitialization returns this flag but never sets it.
	/// </summary>
	public bool IsSameData;
    public bool isone;
    private bool isDayone;
	// 每日数据初始化
    public bool EveryDataInitialization()
	{
		 Debug.Log("不是一天");
			// Resets all per-day state: the daily tasks, the multiplied-ad tiers, the online award
			// model, the lucky draw count (set back to 10), the work model, and the daily counters
			// and PlayerPrefs keys.
			this.GameTaskModel.everydayTask = new List<Task>();
			this.GameTaskModel.TenEveryTask = new Task();
			
			GameDataModel.awardMultiplicityNumData = new AwardMultiplicityNum();
			JsonTool.Save(GameDataModel);

			OnLineAward.Get.OnLineNumModel = new OnLineNumModel();
			JsonTool.Save(OnLineAward.Get.OnLineNumModel);

			PlayerPrefs.DeleteKey("LuckyDrow");
			PlayerPrefs.SetInt("LuckyDrow", 10);

			GoWorkModel = new GoWorkModel();
			JsonTool.Save(GoWorkModel);
		// The backing field is non-null here because the GameDataModel property was read above,
		// and that read loads it.
		gameDataModel.DayBuyHBMoney = 0;
		gameDataModel.PassLevelNum = 0;
		gameDataModel.DayWithdrawNum = 0;
		GameDataModel.AccomplishDownLoadTaskNum = 0;
		GameDataModel.IsPay = false;
		JsonTool.Save(GameDataModel);

		PlayerPrefs.DeleteKey("提示次数");

		WEBTimeManagerScript.CurrentOnLineTime = 0;
		WEBTimeManagerScript.LastUpLineTimerOnLine = 0;
		OnLineTimeManagerScript.OnLineGetAwardCount = 0;
		PlayerPrefs.DeleteKey("CurrDayMaxAwardNum");
		PlayerPrefs.DeleteKey("DayGetNum");
		PlayerPrefs.DeleteKey("DayCustomsClearance");
		this.GameDataModel.DayLookAdSumNum = 0;
		this.GameDataModel.DayLookMultiplicityAdSumNum = 0;
		this.GameDataModel.ykyRewardNum = 0;
		this.GameDataModel.ykyInsNum = 0;
		JsonTool.Save(GameDataModel);
        // The ad manager is refreshed last, after the ad counters it depends on have been zeroed
        // and saved.
        AdManager.Get.refreshAD(); 
		return IsSameData;
	}
	public System.Action OnlineRefView;
	public void InitView()
	{
		Debug.Log("刷新任务");
		// Rebuilds the app tasks and refreshes every task before the online view is redrawn.
		GameManager.Ins.AppTask(false);
		TaskManager.Get.RefreshAllTask();
		OnlineRefView?.Invoke();
		
	}
	/// <summary>
	/// 角色数据字典
	/// </summary>
	public Dictionary<int, Role> RolesDic = new Dictionary<int, Role>()
	{
		{1,new Role()
		{
			id = 1,
			roleName = "1",
			roleLevelMax = 6,
			mayUnlockRoleId = 2,
			upgradeInterval = 11,
			newRolePath = "1",
			weaponPath = "1"
		} },
		{2,new Role()
		{
			id = 2,
			roleName = "2",
			roleLevelMax = 6,
			mayUnlockRoleId = 3,
			upgradeInterval = 11,
			newRolePath = "2",
			weaponPath = "2"
		} },
		{3,new Role()
		{
			id = 3,
			roleName = "3",
			roleLevelMax = 6,
			mayUnlockRoleId = 4,
			upgradeInterval = 11,
			newRolePath = "3",
			weaponPath = "3"
		} },
		{4,new Role()
		{
			id = 4,
			roleName = "4",
			roleLevelMax = 6,
			mayUnlockRoleId = 1,
			upgradeInterval = 11,
			newRolePath = "4",
			weaponPath = "4"
		} },
	};
	
	/// <summary>
	/// Each key is a reward multiplier and each value is how many multiplied ads that tier allows.
	/// GetAwardMultiplicity uses up the tiers in order, for 64 in total.
	/// </summary>
	public Dictionary<int, int> AwardMultiplicityConfig = new Dictionary<int, int>()
{
		{10,1 },
		{9,0 },
		{8,3 },
		{7,0 },
		{6,10 },
		{5,20 },
		{4,0 },
		{3,30 },
		{2,0 },
		};
	/// <summary>
	/// 获得主线任务
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public Task GetPrincipalTaskModel(int id)
	{

		// Returns the saved task with this id if GameTaskModel already has one. Otherwise it
		// builds a fresh Task from config without adding it to the saved list. Unknown ids give
		// null.
		if (PrincipalTaskDic.ContainsKey(id))
		{
			 TaskTest taskTest = PrincipalTaskDic[id];
			
			for (int i = 0; i < GameTaskModel.principalTask.Count; i++)
			{
				if (GameTaskModel.principalTask[i].id == id)
				{
					return GameTaskModel.principalTask[i];
				}

			}
			List <TaskCondition> conditions = ReturnCondition(taskTest);
			return new Task()
			{
				id = id,
				describe = taskTest.describe,
				condition = conditions,
				awardGold = taskTest.awardGold,
				hbMoney = taskTest.hbMoney,
			};
		}

		return null;
	}

	/// <summary>
	/// 获得每日任务
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public Task GetEverydayTaskModel(int id)
	{
		// Same lookup as for principal tasks, but against the daily config and the daily saved
		// list.
		if (EverydayTaskDic.ContainsKey(id))
		{
			TaskTest taskTest = EverydayTaskDic[id];

			for (int i = 0; i < GameTaskModel.everydayTask.Count; i++)
			{
				if (GameTaskModel.everydayTask[i].id == id)
				{
					return GameTaskModel.everydayTask[i];
				}

			}
			List<TaskCondition> conditions = ReturnCondition(taskTest);
			
			return new Task()
			{
				id = id,
				describe = taskTest.describe,
				condition = conditions,
				awardGold = taskTest.awardGold,
				hbMoney = taskTest.hbMoney,
			};
		}

		return null;
	}
	private List<TaskCondition> ReturnCondition(TaskTest taskTest)
	{
		List<TaskCondition> conditions = new List<TaskCondition>();
		// Only the first positive target in the order play, turntable, adv becomes a condition. A
		// config with play 3 and adv 2 yields only the play condition, and one with no targets
		// yields an empty list.
		if (taskTest.play_target_num > 0)
		{
			conditions.Add(new TaskCondition() { conditionSign = "play", targetAmount = taskTest.play_target_num });
		}
		else if (taskTest.turntable_target_num > 0)
		{
			conditions.Add(new TaskCondition() { conditionSign = "turntable", targetAmount = taskTest.turntable_target_num });
		}
		else if (taskTest.adv_target_num > 0)
		{
			conditions.Add(new TaskCondition() { conditionSign = "adv", targetAmount = taskTest.adv_target_num });
		}
		return conditions;
	}

	public TaskTest GetTask(int taskId)
	{
		TaskTest task = null;
		// TryGetValue leaves task null when the id is absent, so callers receive null.
		PrincipalTaskDic.TryGetValue(taskId, out task);
		return task;
	}
	public TaskTest GetEverydayTask(int taskId)
	{
		TaskTest task = null;
		EverydayTaskDic.TryGetValue(taskId, out task);
		return task;
	}
	public void HuoQuWebData()
	{
		// Starts a loop through GameManager.LoopFun with 1f. Once a token exists, it checks
		// withdrawal status and uploads the game data. isone is only set in the callback, so loop
		// runs before the reply arrives can send the request again.
		StartCoroutine(GameManager.LoopFun(1f, () => {
			if (GameDataModel.Token != "" && !isone  )
			{
				Debug.Log("get");
				HttpTool.Get.GetWxIsWithdrawal(true, () => {
					HttpTool.Get.UploadingGameData();
					isone = true;
				}, true);
			}
			// Logs in to the ad service on every loop run while AdToken is empty and Wi-Fi is
			// available.
			if (string.IsNullOrEmpty(GameDataModel.AdToken) && GameManager.IsHaveWifi && IsOpenHB)
			{
				HttpTool.Get.AdSLogin();
			}
		}));
	}
}

/*
 * Drives the timing-press gameplay. A RandArticlePower gauge swings while IPlay is set, and a
 * click stops it, grades the stop point, converts the grade to points through GameManager's
 * formula and animates the running total toward the level's experience target. A level is split
 * into Schedule rounds whose progress shows on a row of toggles; after the last round StartGame
 * settles the level, saving progress on a pass and handing the result screen to GameManager.
 * PlayControllerInit must run first, since it resets the sliders, spawns the role, finds both
 * cameras and wires the click and upgrade callbacks.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PlayController : MonoBehaviour
{
    private static PlayController ins;
    public static PlayController Ins;

    public Animator play_ani;

    public Text gainExp_text;
    public Text maxExp_text;
    public Text currPowerNum_text;

    public ExGroup[] ExGroup;

    public GameObject perfect;
    public GameObject perfect2;
    public GameObject perfect3;
    public bool IPlay = false;

    public bool IsRestPwoerNum = true;

    public RandArticlePower powerSlider;
    public Toggle[] ScheduleIdentification;

    public Slider LevelSlider;
    public Slider fakeSlider;

    public Button click;

    public GameObject Win_Ani;

    /// <summary>
    /// Rounds per level: 2 up to LevelGrade 50 and 3 beyond it. This value also sets how many
    /// progress toggles stay visible.
    /// </summary>
    public int Schedule
    {
        get
        {
            if (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade <= 50)
            {
                return 2;
            }
            else
            {
                return 3;
            }
        }
    }


    void Awake()
    {
        Ins = this;
    }
    private int currSchedule;

    private GameObject perfect_Ani;
    public GameObject Perfect_Ani
    {
        get
        {
            if (perfect_Ani == null)
            {
                // Looked up by path on first use and then cached; it throws if the player object
                // or that child is missing.
                perfect_Ani = GameObject.Find("player").transform.Find("wanmeitexiao").gameObject;
            }
            return perfect_Ani;
        }
    }

    private int CurrSchedule
    {
        get
        {
            return currSchedule;
        }
        set
        {
            currSchedule = value;
            SetScheduleIdentification(currSchedule);
        }
    }

    private int CurrExGroup => UnityDoDesSingle<GameDataManager>.Get.GameDataModel.GetCurrExGroup();

    public void PlayControllerInit()
    {
        for (int i = 0; i < ScheduleIdentification.Length; i++)
        {
            if (i > Schedule - 1)
            {
                ScheduleIdentification[i].gameObject.SetActive(false);
            }
        }

        // Both sliders take the current experience target as their maximum, and fakeSlider is the
        // one animated as the score rises and drains.
        LevelSlider.maxValue = CurrExGroup;
        fakeSlider.maxValue = CurrExGroup;

        LevelSlider.value = 0;
        fakeSlider.value = 0;
        gainExp_text.text = 0.ToString("0");
        maxExp_text.text = LevelSlider.maxValue.ToString();

        oldPower = 0;
        UpdatePlay();
        Init();
        playerCamera = GameObject.Find("playerCamera").GetComponent<Camera>();
        bgCamera = GameObject.Find("bgCamera").GetComponent<Camera>();
        UnityDoDesSingle<GameDataManager>.Get.CameraZoomIn(playerCamera, 0);
        UnityDoDesSingle<GameDataManager>.Get.CameraZoomIn(bgCamera, 0);
        // Each call adds one more up handler to the button, so this setup runs once.
        click.onClick.AddListener(up);
        UnityDoDesSingle<GameDataManager>.Get.BindRoleUpGradeAction(RoleUpgradeType.Upgrade, MayUpgradeRole);
        UnityDoDesSingle<GameDataManager>.Get.BindRoleUpGradeAction(RoleUpgradeType.Advance, MayUpgradeRole);
    }
    public void Init(bool isrest = true)
    {
        powerSlider.Init(isrest);
    }

    public void OneStartGame()
    {
        // continuous counts perfect presses for both the effect choice and the perfect bonus. Only
        // this method resets it; a non-perfect press leaves it unchanged.
        continuous = 0;
        Debug.Log("第一次开始");
        oldPower = 0;
        StartGame();
    }

    public void StartGame()
    {
        // This is reached again from each press's NumWalk callback, and once CurrSchedule equals
        // Schedule the level is settled instead of starting another round. Example: with Schedule
        // 2, the second press sets CurrSchedule to 2, so its callback goes to AddPower.
        if (CurrSchedule >= Schedule)
        {
            AddPower();
            CurrSchedule = 0;
        }
        else
        {
            if (UnityDoDesSingle<GuideManager>.Get.IBeStart)
            {
                if (CurrSchedule != 0)
                {
                    UnityDoDesSingle<GuideManager>.Get.NextGuideOver();
                }
            }
            ResetPlay();
            IPlay = true;
        }
    }
    private void MayUpgradeRole()
    {
        // Darkens the role when an upgrade or advance is reported; EquipWeapons later sets it back
        // to white. It relies on playGo, so UpdatePlay must have run.
        playGo.GetComponentInChildren<PlayerSwitchWeapons>().SetColor(Color.black);
    }
    Transform playGo;
    public void UpdatePlay()
    {
        if (playGo != null)
        {
            playGo?.gameObject.SetActive(false);
            UnityDoDesSingle<GOPoolManager>.Get.RemoveAll("weapon");
            Destroy(playGo.gameObject);
        }
        var parant = GameObject.Find("player").transform;
        // Resolves to newRole/<roleName>/<roleGrade>, so each grade has its own prefab, and it is
        // parented under the player child named after the role id.
        string path = string.Format("newRole/{0}", UnityDoDesSingle<GameDataManager>.Get.GameDataModel.GetCurrRole().GetCurrRoleName);
        var go = Resources.Load<GameObject>(path);
        if (go != null)
        {
            playGo = GameObject.Instantiate(go, parant.Find(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.GetCurrRole().roleId.ToString())).transform;
            playGo.gameObject.SetActive(true);
            playGo.localPosition = new Vector2(0, -23);
            play_ani = playGo.GetComponentInChildren<Animator>();
            playGo.GetComponentInChildren<PlayerSwitchWeapons>().OneSwitchWeapons();
        }
        else
        {
            Debug.LogError("人物没有找到");
        }
    }
    private void FixedUpdate()
    {
        if (IPlay)
        {
            // While a round is live the needle moves one step per physics tick, so its speed
            // follows the fixed timestep rather than the frame rate.
            currZhi = powerSlider.AddPowerValue();
        }
    }


    private void SetScheduleIdentification(int index)
    {
        // Toggles 0 to index-1 are switched on and pulsed to 1.3 scale and back, the rest are
        // switched off, and any beyond Schedule are hidden. Example: with Schedule 2 and index 1,
        // toggle 0 turns on, toggle 1 turns off and toggle 2 is hidden.
        for (int i = 0; i < ScheduleIdentification.Length; i++)
        {
            ScheduleIdentification[i].gameObject.SetActive(true);
            if (i <= index - 1)
            {
                ScheduleIdentification[i].isOn = true;
                ScheduleIdentification[i].transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.1f).SetLoops(2, LoopType.Yoyo);
            }
            else
            {
                ScheduleIdentification[i].isOn = false;
            }
            if (i > Schedule - 1)
            {
                ScheduleIdentification[i].gameObject.SetActive(false);
            }
        }
    }
    public void InitLevelSlider()
    {
        LevelSlider.maxValue = CurrExGroup;
        fakeSlider.maxValue = CurrExGroup;
        gainExp_text.text = 0.ToString("0");
        maxExp_text.text = LevelSlider.maxValue.ToString();
    }
    private void AddPower()
    {
        SetScheduleIdentification(CurrSchedule);
        // The level is passed when the accumulated oldPower has reached the target. The grade
        // rises first, and its result decides in GoWin how the role changes; the slider drains
        // over 3 seconds before settlement, the pass count and the save.
        if (oldPower >= LevelSlider.maxValue)
        {
            UnityDoDesSingle<StatisticsManager>.Get.FinishLevel(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade);
            this.roleUpgradeType = UnityDoDesSingle<GameDataManager>.Get.AddLevelGrade(1);
            fakeSlider.DOValue(0, 3).OnComplete(() =>
            {
                if (!GameManager.Ins.isAdvance)
                {
                    InitLevelSlider();
                }
                GoWin(true);
                UnityDoDesSingle<GameDataManager>.Get.GameDataModel.PassLevelNum++; ;
                JsonTool.Save(UnityDoDesSingle<GameDataManager>.Get.GameDataModel);
            });
        }
        else
        {
            // On failure the slider drains in 1 second, the labels reset and the level is reported
            // as failed.
            fakeSlider.DOValue(0, 1).OnComplete(() =>
            {
                gainExp_text.text = 0.ToString("0");
                maxExp_text.text = LevelSlider.maxValue.ToString();
                GoWin(false);
                UnityDoDesSingle<StatisticsManager>.Get.FailLevel(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade);
            });
        }
    }
    private RoleUpgradeType roleUpgradeType = RoleUpgradeType.Not;
    public void GoWin(bool iswin)
    {
        // roleUpgradeType is only set on a pass, and Not goes straight to settlement. Otherwise
        // the labels reset and ribbons and a cheer play. Advance sets GameManager.isAdvance and
        // passes 0 as the last settlement argument, while Upgrade or Max reloads the role prefab
        // and passes 2. The flag is then cleared so the next level starts from Not.
        if (roleUpgradeType == RoleUpgradeType.Not)
        {
            StartCoroutine(GameManager.Ins.GoSettlement(oldPower, iswin, 0f));
        }
        else
        {
            gainExp_text.text = 0.ToString("0");
            maxExp_text.text = LevelSlider.maxValue.ToString();
            int t = 2;
            if (roleUpgradeType == RoleUpgradeType.Advance)
            {
                GameManager.Ins.isAdvance = true;
                t = 0;
            }
            else
            {
                UpdatePlay();
            }
            roleUpgradeType = RoleUpgradeType.Not;

            var go = GameObject.Find("player").transform;
            go.Find("caidai").gameObject.SetActive(true);
            go.Find("caidai (1)").gameObject.SetActive(true);
            UnityDoDesSingle<AudioManager>.Get.PlaySound(AudioName.欢呼.ToString());
            StartCoroutine(GameManager.Ins.GoSettlement(oldPower, iswin, t));
        }
    }

    private void ResetPlay()
    {
        // The bands are rebuilt only while IsRestPwoerNum is true. The first press sets it false,
        // so later rounds keep the same gauge layout.
        powerSlider.Init(IsRestPwoerNum);
        IPlay = true;
    }

    public void SetMaxPower(int max)
    {
        powerSlider.maxPower = max;
        powerSlider.Init(true);
    }
    private float MaxNum(float a, float max)
    {
        if (a <= max)
        {
            return a;
        }
        else
        {
            return max;
        }
    }
    int continuous = 0;
    private void PerfectContinuous()
    {
        // Cases 0 to 2 pick the effect for the first, second and third perfect, and turning the
        // effect off then on restarts it. After the third no effect shows, but the count still
        // grows.
        switch (continuous)
        {
            case 0:
                perfect.SetActive(false);
                perfect.SetActive(true);
                break;

            case 1:
                perfect2.SetActive(false);
                perfect2.SetActive(true);
                break;

            case 2:
                perfect3.SetActive(false);
                perfect3.SetActive(true);
                break;

        }
        continuous++;
    }
    private float oldPower = 0;
    private int index = 0;
    private float currZhi;
    private Camera playerCamera;
    private Camera bgCamera;
    void up()
    {
        // A press is ignored unless a round is live. IPlay is cleared at the end, so nothing
        // counts again until the NumWalk callback restarts play through StartGame.
        if (IPlay)
        {
            if (UnityDoDesSingle<GuideManager>.Get.IBeStart)
            {
                UnityDoDesSingle<GuideManager>.Get.StopGuideOver();
            }
            UnityDoDesSingle<GameDataManager>.Get.CameraZoomOut(playerCamera);
            UnityDoDesSingle<GameDataManager>.Get.CameraZoomOut(bgCamera);
            play_ani.SetBool("ju", true);
            int currPower;
            float value = powerSlider.Judge(out currPower);
            Debug.LogWarning(value);
            // Judge returns the literal 1.2f only for the blue band, so an exact comparison is
            // enough to detect a perfect.
            if (value != 1.2f)
            {
                IsRestPwoerNum = false;
                play_ani.speed = 1 + UnityDoDesSingle<GameDataManager>.Get.GameDataModel.GetCurrRole().speedAttribute.speed * 0.1f;
                CurrSchedule += 1;
                // The Judge multiplier (0.7 to 1.1, or 0 outside every band) becomes points added
                // to oldPower; NumWalk is handed oldPower by reference and walks it toward
                // newValue on fakeSlider.
                float newValue = oldPower + GameManager.Ins.ScoreComputationalFormula(value);
                Win_Ani.gameObject.SetActive(true);
                Tool.NumWalk(ref oldPower, gainExp_text, newValue, 4, fakeSlider, () =>
                {
                    play_ani.SetBool("ju", false);
                    StartGame();
                    Win_Ani.gameObject.SetActive(false);
                    play_ani.speed = 1;
                    UnityDoDesSingle<GameDataManager>.Get.CameraZoomIn(playerCamera, 0.7f);
                    UnityDoDesSingle<GameDataManager>.Get.CameraZoomIn(bgCamera, 0.7f);
                });
            }
            else
            {
                UnityDoDesSingle<AudioManager>.Get.PlaySound(AudioName.欢呼.ToString());
                PerfectContinuous();
                IsRestPwoerNum = false;
                play_ani.speed = 1 + UnityDoDesSingle<GameDataManager>.Get.GameDataModel.GetCurrRole().speedAttribute.speed * 0.2f;
                CurrSchedule += 1;
                // The perfect bonus grows by 0.1 for each earlier perfect: the first perfect makes
                // continuous 1 and scores 1.2, and the second scores 1.3.
                float newValue = oldPower + GameManager.Ins.ScoreComputationalFormula(value + 0.1f * (continuous - 1));
                Debug.Log("需要增加" + (newValue).ToString());
                Win_Ani.gameObject.SetActive(true);
                Tool.NumWalk(ref oldPower, gainExp_text, newValue, 6, fakeSlider, () =>
                {
                    play_ani.SetBool("ju", false);
                    StartGame();
                    Debug.Log("sumPower" + oldPower.ToString());
                    Win_Ani.gameObject.SetActive(false);
                    play_ani.speed = 1;
                    UnityDoDesSingle<GameDataManager>.Get.CameraZoomIn(playerCamera, 0.7f);
                    UnityDoDesSingle<GameDataManager>.Get.CameraZoomIn(bgCamera, 0.7f);
                });
            }
            IPlay = false;
        }
    }
}

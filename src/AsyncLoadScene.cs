/*
 * Runs startup work behind the loading screen and then hands over to the main scene. Start
 * initializes the logging, statistics and ad singletons, clears PlayerPrefs on first launch,
 * stores network reachability in GameManager.IsHaveWifi and starts the scene load. With a network
 * it initializes ads and fetches web data. Without one it sets IsSameData and IsPay on the game
 * data and saves it. LoadScene keeps the loaded scene inactive until a four-second slider tween
 * ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AsyncLoadScene : MonoBehaviour
{
    AsyncOperation async;
    public Slider progressValue;

    private void Start()
    {
        Debug.Log("游戏名字" + Application.productName);
        KlevinManager.Init();
        RangersAppLog.Init("YOUR_APP_ID", "YOUR_CHANNEL");
        UnityDoDesSingle<StatisticsManager>.Get.Init();
        

        if (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade > 3)
        {
            UnityDoDesSingle<AdManager>.Get.zhuanhuan();
        }
        
        UnityDoDesSingle<LocationTool>.Get.GetCanOpenDownLoadTask();
        
        // On first launch every stored key is wiped, including any written by the calls above; the
        // marker key stops this from repeating.
        if (!PlayerPrefs.HasKey("IsOneOpen"))
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("IsOneOpen", 1);
        }
        GameManager.IsHaveWifi = Application.internetReachability == NetworkReachability.NotReachable ? false : true;

     

        LoadScene();
        
        if (GameManager.IsHaveWifi)
        {
         
             UnityDoDesSingle<AdManager>.Get.InitializeAllAd();
            if (!string.IsNullOrEmpty(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.Token))
            {
                UnityDoDesSingle<AdManager>.Get.ciliu();
                UnityDoDesSingle<HttpTool>.Get.sendTTcb(10);


            }
            UnityDoDesSingle<HttpTool>.Get.RefreshWebData(()=> { });
            UnityDoDesSingle<HttpTool>.Get.RefreshWebDownLoadTaskData();
            UnityDoDesSingle<RecommendTool>.Get.InitWebData();
            

        }
        else
        {
            UnityDoDesSingle<GameDataManager>.Get.IsSameData = true;
            UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsPay = true;
            JsonTool.Save(UnityDoDesSingle<GameDataManager>.Get.GameDataModel);
        }
        //领取下载任务和常规数据
        UnityDoDesSingle<GameDataManager>.Get.HuoQuWebData();
        UnityDoDesSingle<DownLoadTaskTool>.Get.JudgeTask();
        //查询余额。
        UnityDoDesSingle<HttpTool>.Get.WXQuery();

        // 安装判断。
        AndroidJavaClass installTool = new AndroidJavaClass("com.solrezo.install.Tool");
        // IsHaveJudgeInstall holds the inverse of the Java lacksPermission result, and the Java
        // class reference is disposed right after this single call.
        GameManager.IsHaveJudgeInstall = !installTool.CallStatic<bool>("lacksPermission", UnityDoDesSingle<CsjAdManager>.Get.GetActivity());
        installTool.Dispose();

    }

    [GameStartInit(0)]
    public void LoadScene()
    {
        Debug.Log("加载场景");
        // Loading runs in the background, but activation waits for the slider tween to 1 over 4
        // seconds, so the switch never happens sooner even if loading finishes first.
        async = SceneManager.LoadSceneAsync("main");
        // 禁止加载完成自动切换
        async.allowSceneActivation = false;

        // 进度条走完后允许切换
        progressValue.DOValue(1, 4).OnComplete(() => { async.allowSceneActivation = true; });
    }
}

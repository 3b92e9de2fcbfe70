/*
 * Runs the in-app APK update screen. Init shows the target version and download URL, and wires the
 * fill image as the start button. A click swaps that image for a slider that DownLoadTool
 * advances, and when the download finishes, the file path goes to a Java install helper. Clicking
 * the URL text opens the same link in the browser instead.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UpdatePanel : BaseUI
{
    public Image jindu;
    public Text url;
    public Text version;
    public Text tooltip;

    public Text jindu_text;
    public Slider tiao;

    public override string UIPrefabName
    {
        get;
    }
    public override string UIDescribe
    {
        get;
    }
    string apkurl;
    public override void Init()
    {
        base.Init();
        jindu.fillAmount = 1;
        tooltip.text = "有新的版本需要更新，请点击按钮立即下载，<color=red>更新过程中请勿关闭游戏</color>";
        version.text = "V" + GameManager.DownLoadVersion.ToString();
        url.text = "如果长时间未下载，请点击：\n<color=#0068FF>" + UnityDoDesSingle<GameDataManager>.Get.DownLoadApkUrl + "</color>";
        // The slider stays hidden until a download starts; until then the full fill image is the
        // visible control.
        tiao.gameObject.SetActive(false);
        jindu.GetComponent<Button>().onClick.AddListener(() =>
        {
            jindu.fillAmount = 0;
            tooltip.text = "<color=red>更新过程中请勿关闭游戏！</color>";

            jindu.gameObject.SetActive(false);
            tiao.gameObject.SetActive(true);
            UnityDoDesSingle<DownLoadTool>.Get.LoadFile(UnityDoDesSingle<GameDataManager>.Get.DownLoadApkUrl, UnityDoDesSingle<GameDataManager>.Get.DownLoadVersion, path =>
             {
                 AndroidJavaClass jc = new AndroidJavaClass("com.solrezo.install.Tool");
                 jc.CallStatic("InstallAPK", SolnenexAdManager.GetActivity(), path);
                 // After the installer is called, the start button comes back and the slider hides
                 // again.
                 jindu.gameObject.SetActive(true);
                 tiao.gameObject.SetActive(false);

             }, (n) =>
              {
                  // n is a 0 to 1 fraction; the label truncates it, so 0.456 becomes "45%".
                  tiao.value = n;
                  jindu_text.text = (((int)(n * 100)).ToString() + "%");
              });
        });
        url.transform.GetComponent<Button>().onClick.AddListener(() =>
        {
            // With an empty or null URL, the click does nothing.
            if (!string.IsNullOrEmpty(UnityDoDesSingle<GameDataManager>.Get.DownLoadApkUrl))
                Application.OpenURL(UnityDoDesSingle<GameDataManager>.Get.DownLoadApkUrl);
        });
    }
    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
    }
}

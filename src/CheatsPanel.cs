/*
 * Shows the reward for setting the ad permission and whether that permission is already set. Its
 * button saves a go-to-settings flag and opens the install menu when the permission is missing,
 * then closes the panel. The reward line is always rewritten, while the status text, button wiring
 * and optional delayed interstitial depend on data being given.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheatsPanelData: BaseUIData
{
    /// <summary>
    /// Chooses the status text and whether the button leads to the settings flow or just closes the
    /// panel.
    /// </summary>
    public bool IHave;
    /// <summary>
    /// When true, an interstitial is shown 1 s after opening.
    /// </summary>
    public bool isopenins=true;
}
/// <summary>
/// 广告权限设置面板
/// </summary>
public class CheatsPanel : BaseUI
{
    #region test
    public Text tishi;
    public Text tishi1;
    public Button shezhi;
    public Button back;

    public override void Init()
    {
        base.Init();
        back.onClick.AddListener(() => { UIManager.Get.HideUI<CheatsPanel>();  });
    }
    #endregion
    #region 重写方法Override
    public override void Open(BaseUIData data = null)
    {
        base.Open(data);

        tishi1.text= $"1.设置广告权限后立即获得：      {GameManager.HBCheatsAward}";
        if (data!=null)
        {
            var mdata = data as CheatsPanelData;
            if(mdata.IHave)
            {
                tishi.text = "已设置广告权限！";
            }
            else
            {
                tishi.text = "未设置广告权限！";
            }
            
            // Listeners are rebuilt so each Open acts on its own data object.
            shezhi.onClick.RemoveAllListeners();
            shezhi.onClick.AddListener(()=>{
                    //跳转设置
                    if (!mdata.IHave)
                    {
                    GameManager.IsOpenSing = true;
                    GameDataManager.Get.GameDataModel.IsGoSetting = true;
                    // The flags are saved to JSON before the menu opens, so they persist if the
                    // app leaves for settings.
                    JsonTool.Save(GameDataManager.Get.GameDataModel);
                    GameManager.Ins.OpenInstallMenu();
                    }
                UIManager.Get.HideUI<CheatsPanel>(); 
            }
                    );

            if (mdata.isopenins)
            {
                StartCoroutine(Tool.DelayedAction(()=> { AdManager.Get.ShowInterstitialAd(); }, 1f));
            }
        
        }
        
    }
    #endregion
}

/*
 * Connects three UpgradePlane panels to GameDataManager in both directions. Each panel's Upgrad
 * event calls the matching upgrade method, and the manager's view and state callbacks update that
 * panel. Bind can run more than once without stacking handlers, because it clears or unsubscribes
 * each link before adding it again. It ends by pushing current values, so the panels show correct
 * data right away.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeMenu : MonoBehaviour
{
    public Toggle Toggle2;
    public UpgradePlane ZhuankuaiPlane;
    public UpgradePlane SpeedPlane;
    public UpgradePlane LXSYPlane;

    public void Bind()
    {
        Toggle2.onValueChanged.RemoveAllListeners();
        // Switching the toggle on while a guide is running moves the guide to its next step.
        Toggle2.onValueChanged.AddListener(b =>
        {
            if (b && UnityDoDesSingle<GuideManager>.Get.IBeStart)
            {
                Debug.Log("切换下一个引导");
                UnityDoDesSingle<GuideManager>.Get.NextGuideOver();
            }
        });

        // Setting these to null drops every existing subscriber, not only these panels, so
        // afterwards only these three panels get the manager's updates.
        UnityDoDesSingle<GameDataManager>.Get.EquipWeaponViewAction = null;
        UnityDoDesSingle<GameDataManager>.Get.AddLevelSpeedViewAction = null;
        UnityDoDesSingle<GameDataManager>.Get.AddLevelOffLineEarningsViewAction = null;
        UnityDoDesSingle<GameDataManager>.Get.AddWeaponRefreshState = null;
        UnityDoDesSingle<GameDataManager>.Get.AddLevelSpeedRefreshState = null;
        UnityDoDesSingle<GameDataManager>.Get.AddLevelOffLineEarningsRefreshState = null;
        // Removing before adding keeps exactly one subscription of the upgrade method to the
        // panel's event.
        ZhuankuaiPlane.Upgrad -= UnityDoDesSingle<GameDataManager>.Get.UpWeapon;
        ZhuankuaiPlane.Upgrad += UnityDoDesSingle<GameDataManager>.Get.UpWeapon;
        UnityDoDesSingle<GameDataManager>.Get.EquipWeaponViewAction += ZhuankuaiPlane.UpdateView;
        UnityDoDesSingle<GameDataManager>.Get.AddWeaponRefreshState += ZhuankuaiPlane.RefreshState;
        SpeedPlane.Upgrad -= UnityDoDesSingle<GameDataManager>.Get.UpSpeed;
        SpeedPlane.Upgrad += UnityDoDesSingle<GameDataManager>.Get.UpSpeed;
        UnityDoDesSingle<GameDataManager>.Get.AddLevelSpeedViewAction += SpeedPlane.UpdateView;
        UnityDoDesSingle<GameDataManager>.Get.AddLevelSpeedRefreshState += SpeedPlane.RefreshState;
        LXSYPlane.Upgrad -= UnityDoDesSingle<GameDataManager>.Get.UpOffline;
        LXSYPlane.Upgrad += UnityDoDesSingle<GameDataManager>.Get.UpOffline;
        UnityDoDesSingle<GameDataManager>.Get.AddLevelOffLineEarningsViewAction += LXSYPlane.UpdateView;
        UnityDoDesSingle<GameDataManager>.Get.AddLevelOffLineEarningsRefreshState += LXSYPlane.RefreshState;
        // Without these calls, the panels would keep stale text until the next upgrade changed a
        // value.
        UnityDoDesSingle<GameDataManager>.Get.RefreshAddLevelOffLineEarnings();
        UnityDoDesSingle<GameDataManager>.Get.RefreshAddSpeed();
        UnityDoDesSingle<GameDataManager>.Get.RefreshAddWeapon();
    }
}

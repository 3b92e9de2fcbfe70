/*
 * Shows one upgrade row: level, value and cost text plus an upgrade button. RefreshState records
 * whether gold is short; when it is, the button offers a one-time alternative upgrade whose
 * availability is stored per upEnum in PlayerPrefs. A click raises Upgrad with true only when that
 * alternative is being used.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UpgradePlane : MonoBehaviour
{
    public Text level_text;
    public Text num_text;
    public Text cost_text;
    public Button up_button;
    public Sprite[] sprites;
    public Image icon;
    public int upEnum;
    public GameObject shou;
    public GameObject ke;
    bool isNoGold = false;
    bool isAdsUp
    {
        get
        {

            // The value is stored inverted: a missing key or 0 means available (true), and setting
            // false writes 1.
            if (PlayerPrefs.GetInt($"IsadsUp{upEnum}", 0) != 0)
            {
                return false;
            }
            return true;
        }
        set
        {
            PlayerPrefs.SetInt($"IsadsUp{upEnum}", value ? 0 : 1);
        }

    }
    public Action<bool> Upgrad;
    private void Start()
    {
        // An upgrade raised with false makes the alternative upgrade available again.
        Upgrad += (b =>
        {
            if (b) return;
            isAdsUp = true;
        });
        up_button.onClick.AddListener(() =>
        {
            // Example: gold short and alternative available, so the flag is cleared and Upgrad
            // gets true. With enough gold, Upgrad gets false, and the handler from Start sets the
            // flag back to true.
            if (isNoGold && isAdsUp)
                isAdsUp = !isAdsUp;
            Upgrad?.Invoke(isNoGold && !isAdsUp);

            if (UnityDoDesSingle<GuideManager>.Get.IBeStart)
            {
                UnityDoDesSingle<GuideManager>.Get.NextGuideOver();
                Debug.Log("下一个");
            }
        });
    }
    public void UpdateView(float l, float n, string cost)
    {
        level_text.text = $"（{l}级）";
        num_text.text = $"{n}";
        cost_text.text = cost ?? "";
    }
    public void RefreshState(UpgradeEnum upgradeEnum)
    {

        // Both hint objects are hidden first, so only the goldUp case can show them again.
        if (shou != null)
        {
            shou.SetActive(false);

        }
        if (ke != null)
        {
            ke.SetActive(false);

        }
        switch (upgradeEnum)
        {
            case UpgradeEnum.unable:
                {
                    isNoGold = true;
                    if (!isAdsUp)
                    {
                        // Gold is short and the alternative is used up, so the button is disabled
                        // and shows the third sprite; sprites needs at least three entries.
                        icon.sprite = sprites[2];
                        cost_text.gameObject.SetActive(true);
                        up_button.interactable = false;
                    }
                    else
                    {
                        icon.sprite = sprites[1];
                        cost_text.gameObject.SetActive(true);
                        // The cost text ends up hidden in this branch.
                        cost_text.gameObject.SetActive(false);
                        up_button.interactable = true;
                    }
                    break;
                }
            case UpgradeEnum.goldUp:
                // The shou hint appears only while LevelGrade is 30 or lower.
                if (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade <= 30 && shou != null)
                {
                    shou.SetActive(true);

                }
                if (ke != null)
                {

                    ke.SetActive(true);
                }
                isNoGold = false;
                icon.sprite = sprites[0];
                cost_text.gameObject.SetActive(true);
                up_button.interactable = true;
                break;
            // enough leaves isNoGold, the icon and the button unchanged; only the hints were
            // hidden above.
            case UpgradeEnum.enough:
            default:
                break;
        }
    }
}

public enum UpgradeEnum
{
    enough,
    goldUp,
    unable
}

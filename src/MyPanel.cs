/*
 * Shows the player's gold, hb amount, Wx name and icon, and sends the TiXian and record buttons to
 * WithdrawPanel and RecordPanel when GameManager.IsHaveWifi is true, showing a tooltip otherwise.
 * Init must run before Open because it captures TiXian's original parent. Open moves the button
 * under shou for an isOne opening, and both Open and the TiXian click use that captured parent to
 * put it back. The isOne flag from the opening data is kept in isone and forwarded to
 * WithdrawPanel.
 */
using Lean.Pool;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

public class MyPanel : BaseUI
{
    public Text hb;
    public Text glod;
    public Text name;
    public InputField code;
    public Button TiXian;
    public Button record;
    public GameObject shou;
    public RawImage icon;

    //提现按钮父物体
    Transform tixianParant;


    /// <summary>
    /// Set from MyPanelData.isOne on each Open and passed on as WithdrawPanelData.isOne; stays
    /// false when Open gets no data.
    /// </summary>
    private bool isone;

    public override string UIPrefabName { get; }

    public override string UIDescribe { get; }

    public override void Init()
    {
        base.Init();
        tixianParant = TiXian.transform.parent;
        UnityDoDesSingle<GameDataManager>.Get.GlodUpdateAction += (g) => { glod.text = g.ToString(); };
        UnityDoDesSingle<GameDataManager>.Get.HbMoneyUpdateAction += (g) => { hb.text = g.ToString(); };

        // Called after the handlers above are subscribed, so any update these zero additions raise
        // fills glod and hb right away.
        UnityDoDesSingle<GameDataManager>.Get.AddGlod(0);
        UnityDoDesSingle<GameDataManager>.Get.AddHb(0);

        TiXian.onClick.AddListener(() =>
        {


            if (GameManager.IsHaveWifi)
            {
                UnityDoDesSingle<UIManager>.Get.OpenUI<WithdrawPanel>(new WithdrawPanelData() { isOne = this.isone }, UILevel.Default);
                shou.SetActive(false);
                // Undoes the move Open makes for an isOne opening, putting the button back beside
                // its original siblings.
                if (TiXian.transform.parent != tixianParant)
                {
                    TiXian.transform.SetParent(tixianParant);
                }
            }
            else
            {
                Tooltip.ShowTooltip("此功能暂未开启");
            }

        });

        record.onClick.AddListener(() =>
        {

            if (GameManager.IsHaveWifi)
            {
                UnityDoDesSingle<UIManager>.Get.OpenUI<RecordPanel>();

            }
            else
            {
                Tooltip.ShowTooltip("此功能暂未开启");
            }



        });

        // Refreshes name and icon whenever HttpTool reports new Wx data; the line after this
        // handler sets the initial name from saved game data.
        UnityDoDesSingle<HttpTool>.Get.refreshWxData += (s, t) =>
        {

            name.text = s;
            icon.texture = t;
        };

        name.text = UnityDoDesSingle<GameDataManager>.Get.GameDataModel.WxName;
    }

    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        // Cleared first so an opening without data never inherits the previous opening's flag.
        this.isone = false;
        icon.texture = UnityDoDesSingle<GameDataManager>.Get.WxIcon;
        if (data != null)
        {
            var obj = data as MyPanelData;
            // For an isOne opening TiXian is reparented under shou and made its first child, so it
            // draws behind shou's other children; otherwise it is restored to tixianParant.
            if (obj.isOne)
            {
                shou.SetActive(true);
                TiXian.transform.SetParent(shou.transform);
                TiXian.transform.SetAsFirstSibling();
            }
            else
            {
                shou.SetActive(false);
                if (TiXian.transform.parent != tixianParant)
                {
                    TiXian.transform.SetParent(tixianParant);
                }
            }
            this.isone = obj.isOne;
        }
        else
        {
            shou.SetActive(false);
            if (TiXian.transform.parent != tixianParant)
            {
                TiXian.transform.SetParent(tixianParant);
            }
        }
    }

    public override void Hide()
    {
        base.Hide();
    }
}

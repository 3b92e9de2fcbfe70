/*
 * Starts WeChat login from a button, but only when the agreement toggle is on; otherwise it shows
 * a tooltip and stops. The GameObject name "GameManager" and the method name "GetCode" are passed
 * on to the Java side.
 */
using UnityEngine.UI;

public class WXLoginPlane : BaseUI
{
    public Button login_button;
    public Toggle toggle;

    public override string UIPrefabName
    {
        get;
    }
    public override string UIDescribe
    {
        get;
    }

    public override void Init()
    {
        base.Init();
        login_button.onClick.AddListener(() =>
        {
            if (!toggle.isOn)
            {
                Tooltip.ShowTooltip("请同意用户协议");
                return;
            }
            WXTool.LogIn("GameManager", "GetCode");
        });
    }
}

/*
 * Shows the picture of a newly unlocked Role: Open loads a Sprite from Resources at RoleImage/
 * plus the role's newRolePath and sizes the image to it, and IKnow hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewRoleData : BaseUIData
{
    public Role role;
}

public class NewRolePanel : BaseUI
{
    public Button IKnow;
    public Image roleImage;
    public override string UIPrefabName => "NewRolePanel";

    public override string UIDescribe => "解锁新人物提示页面 有新的减肥顾客";

    public override void Init()
    {
        base.Init();
        IKnow?.onClick.AddListener(() =>
        {
            UnityDoDesSingle<UIManager>.Get.HideUI<NewRolePanel>();
        });
    }
    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        var uiData = data as NewRoleData;
        // data must be a NewRoleData whose role is set.
        roleImage.sprite = Resources.Load<Sprite>("RoleImage/" + uiData.role.newRolePath);
        roleImage.SetNativeSize();
    }
}

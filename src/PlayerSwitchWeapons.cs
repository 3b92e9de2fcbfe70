/*
 * Equips a role prefab with weapon sprites taken from the object pool and tints all of its
 * sprites. OneSwitchWeapons makes EquipWeapons the only handler of the data manager's equip
 * callback and then asks it to update the hero's weapon.
 */
using UnityEngine;


public class PlayerSwitchWeapons : MonoBehaviour
{
    public GameObject[] head;
    private SpriteRenderer[] renderers;
   
    private SpriteRenderer[] Renderers//获取所有精灵
    {
        get
        {
            // The children are queried again on every access, so sprites added by EquipWeapons are
            // included when SetColor runs.
            renderers = transform.GetComponentsInChildren<SpriteRenderer>();
            return renderers;
        }
    }
    public void OneSwitchWeapons()
    {
        UnityDoDesSingle<GameDataManager>.Get.EquipWeaponAction = null;
        UnityDoDesSingle<GameDataManager>.Get.EquipWeaponAction += EquipWeapons;
        UnityDoDesSingle<GameDataManager>.Get.HeroUpdateWeapon();
    }
    public void EquipWeapons(float s, float e)
    {
        //装备武器
        for (float i = s + 1; i <= e; i++)
        {
            // Places one weapon under each of head[0] and head[1] for every index from s+1 to e,
            // stacked 0.68 apart: s=2 and e=4 give i=3 and 4, at y=1.36 and 2.04.
            GameObject go = UnityDoDesSingle<GOPoolManager>.Get.GetGo("weapon", Vector2.zero, 0, head[0].transform);
            float length = 0.68f;
            go.transform.localPosition = new Vector3(0, (length * (i - 1)), 0);
            go.SetActive(true);
            GameObject go2 = UnityDoDesSingle<GOPoolManager>.Get.GetGo("weapon", Vector2.zero, 0, head[1].transform);
            go2.transform.localPosition = new Vector3(0, (length * (i - 1)), 0);
            go2.SetActive(true);
            var weaponPath = UnityDoDesSingle<GameDataManager>.Get.GameDataModel.GetCurrRole().GetCurrRole.weaponPath;
            if (weaponPath != null)
            {
                go.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Weapon/" + weaponPath);
                go2.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Weapon/" + weaponPath);
            }
        }
        SetColor(Color.white);
    }
    public void SetColor(Color color)//设置角色颜色
    {
        for (int i = 0; i < Renderers.Length; i++)
        {
            Renderers[i].color = color;
        }
    }
}

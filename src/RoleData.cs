/*
 * Serializable data for the player's role: the active role and grade, its weapon, speed and
 * offline-earnings levels, and an upgrade counter. Role holds per-role limits, UpgradeCostModel
 * maps grades to costs, and RoleUpgradeType reports what a level-up did, while the cost getters
 * defer to GameManager.UpgradeCostFormula.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class RoleDataModel
{
    public int roleId = 1;
    public int roleGrade = 1;
    public int levelGrade = 1;
    public int roleDisUpgradeSign = 1;
    public int weaponsId = 1;

    public int OfflineEarningsGrade = 1;
    public Speed speedAttribute = new Speed();
    public EquipWeaponProperty EquipWeapon = new EquipWeaponProperty();

    public RoleUpgradeType UpGrade(int i = 1)
    {
        RoleUpgradeType roleUpgradeType = RoleUpgradeType.Not;
        // The counter rises on each call, and a grade is gained only when it equals
        // upgradeInterval, after which it restarts at 1; with the defaults of 1 and 5 the fourth
        // call upgrades. Reaching roleLevelMax changes the result to Advance, or to Max when
        // RolesDic has no entry for mayUnlockRoleId.
        roleDisUpgradeSign++;
        if (roleDisUpgradeSign == GetCurrRole.upgradeInterval)
        {
            this.roleGrade++;
            roleDisUpgradeSign = 1;
            roleUpgradeType = RoleUpgradeType.Upgrade;

            if (this.roleGrade >= GetCurrRole.roleLevelMax)
            {
                Debug.Log("此人物以锻炼完毕");
                roleUpgradeType = RoleUpgradeType.Advance;
                if (!UnityDoDesSingle<GameDataManager>.Get.RolesDic.ContainsKey(GetCurrRole.mayUnlockRoleId))
                {
                    roleUpgradeType = RoleUpgradeType.Max;
                }
            }
        }
        return roleUpgradeType;
    }

    /// <summary>
    /// The Next costs use the level one above the current one, so Next at level n equals Curr at
    /// level n+1.
    /// </summary>
    public int GetNextWeaponUpgradeCost => GameManager.Ins.UpgradeCostFormula(EquipWeapon.grade + 1);
    public int GetCurrWeaponUpgradeCost => GameManager.Ins.UpgradeCostFormula(EquipWeapon.grade);

    public int GetCurrSpeedUpgradeCost => GameManager.Ins.UpgradeCostFormula(speedAttribute.level);
    public int GetNextSpeedUpgradeCost => GameManager.Ins.UpgradeCostFormula(speedAttribute.level + 1);


    public int GetNextOfflineEarningsUpgradeCost => GameManager.Ins.UpgradeCostFormula(OfflineEarningsGrade + 1);
    public int GetCurrOfflineEarningsUpgradeCost => GameManager.Ins.UpgradeCostFormula(OfflineEarningsGrade);

    public string GetCurrRoleName
    {
        get
        {
            // Yields paths such as roleName/3, which PlayController appends to newRole/ to load
            // the prefab for that grade.
            return GetCurrRole.roleName + "/" + roleGrade;
        }
    }
    public Role GetCurrRole
    {
        get
        {
            return UnityDoDesSingle<GameDataManager>.Get.RolesDic[roleId];
        }
    }
}
[System.Serializable]
public class Role
{
    public int id = 1;
    public string roleName;
    public int roleLevelMax = 5;
    public int upgradeInterval = 5;
    public int mayUnlockRoleId = 2;
    public string newRolePath;
    public string weaponPath;

}


[System.Serializable]
public class EquipWeaponProperty
{
    public int grade = 1;
    public Weapon equipWeapon = new Weapon { id = 1, Power = 25, GoPath = "dumbbell8_2" };
    public int equipNum = 1;
}
public class UpgradeCostModel
{
    public Dictionary<int, UpgradeCost> UpgradeCostDic;

    public UpgradeCostModel()
    {
        UpgradeCostDic = new Dictionary<int, UpgradeCost>();
    }

    public UpgradeCost GetUpgradeCost(int grade)
    {
        UpgradeCost upgradeCost = null;

        // A grade with no entry returns null, because TryGetValue leaves the out value at its
        // default.
        UpgradeCostDic.TryGetValue(grade, out upgradeCost);

        return upgradeCost;
    }
}

public class UpgradeCost
{
    public int grade = 1;
    public int cost = 100;
}




[System.Serializable]
public class Weapon
{
    public string GoPath;
    public int Power;
    public int id;
}

[System.Serializable]
public class Speed
{
    public int level = 1;
    public float speed = 1;
}

[System.Serializable]
public class ExGroup
{
    public int Level;
    public string Name;
    public int ExNum;
}

public enum RoleUpgradeType
{
    /// <summary>
    /// PlayController reloads the role prefab for Upgrade and for Max, and sets
    /// GameManager.isAdvance for Advance.
    /// </summary>
    Not,
    Upgrade,
    Advance,
    Max
}

/*
 * Editor-creatable asset holding an ordered list of level prefabs.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
[CreateAssetMenu(menuName = "GameConfigData/LevlesDataConfig")]
public class LevlesDataConfig: ScriptableObject
{
    public List<GameObject> Levels;
}

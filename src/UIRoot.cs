/*
 * Holds three layer parent transforms and instantiates a UI prefab under the one chosen by
 * UILevel.
 */
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public Transform Default;//默认层级
    public Transform Top;//顶部
    public Transform Middle;//中间


    public GameObject AddUI(GameObject ui, UILevel uILevel = UILevel.Default)
    {
        GameObject temp = null;
        switch (uILevel)
        {
            case UILevel.Default:
                temp = Instantiate(ui, Default);
                break;
            case UILevel.Top:
                temp = Instantiate(ui, Top);
                break;
            case UILevel.Middle:
                temp = Instantiate(ui, Middle);
                break;
            // Any other value instantiates nothing and returns null.
            default:
                break;
        }
        return temp;
    }


}

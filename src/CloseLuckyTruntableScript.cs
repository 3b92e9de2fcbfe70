/*
 * Hooks the Button on this object to the turntable controller's static Close, which hides the
 * turntable panel unless a spin is still being settled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CloseLuckyTruntableScript : MonoBehaviour
{
    Button closeLuckyTruntable_BUT;
   public LuckyTruntableControllerScript LuckTurntableCanvas;
    // Start is called before the first frame update
    void Start()
    {
        closeLuckyTruntable_BUT = transform.GetComponent<Button>();
        closeLuckyTruntable_BUT.onClick.AddListener(CloseLuckyTruntable);
    }
    void CloseLuckyTruntable()
    {
        LuckyTruntableControllerScript.Close();
    }
    
}

/*
 * Toggle whose label turns white when on and red when off; turning it on refreshes the withdraw
 * panel with this toggle's sibling index.
 */
using UnityEngine;
using UnityEngine.UI;
public class SelectAwardToggle : MonoBehaviour
{
    public int id = -1;
    void Start()
    {
        GetComponent<Toggle>().onValueChanged.AddListener((b) =>
        {
            transform.GetComponentInChildren<Text>().color = b ? Color.white : Color.red;
            if (!b) return;
            // GetPanel creates and hides the panel first if it was never opened, so this call does
            // not fail on first use.
            UIManager.Get.GetPanel<WithdrawPanel>().Refresh(transform.GetSiblingIndex());
        });
    }

    // Update is called once per frame
    void Update()
    {

    }
}

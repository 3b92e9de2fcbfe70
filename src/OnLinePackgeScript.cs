using UnityEngine;
using UnityEngine.UI;

public class OnLinePackgeScript : MonoBehaviour
{
    /// <summary>
    /// 最大在线时间
    /// </summary>
    private int maxOnLineTiem;
    private Image progress_Image;
    // Start is called before the first frame update
    void Start()
    {
        maxOnLineTiem = 1800;
        progress_Image = transform.Find("OnLineTimeProgresssBGImage/Progress").GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        if (WEBTimeManagerScript.CurrentOnLineTime!=0)
        {
            float progress = 0;
            progress = 1.0f / maxOnLineTiem * Mathf.Clamp(WEBTimeManagerScript.CurrentOnLineTime, 0, maxOnLineTiem);
            Debug.Log(progress);
            if (progress>1)
            {
                progress = 1;
            }
             progress_Image.fillAmount = progress;
        }
        
       
    }
}

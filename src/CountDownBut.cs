/*
 * Turns a Button into a cooldown button. A click runs ClickAction once, disables the button and
 * shows a countdown text, and Update re-enables it after intervalTime seconds. A targetTime equal
 * to DateTime.MinValue means no cooldown is running, so clicks made during a cooldown are ignored.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CountDownBut : MonoBehaviour
{
    public float intervalTime;
    public Action ClickAction;
    public Text downTime_tete;
    private DateTime targetTime = DateTime.MinValue;
    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(Click);
    }
    private void Click()
    {
        if (targetTime == DateTime.MinValue)
        {
            ClickAction?.Invoke();
            GetComponent<Button>().interactable = false;
            downTime_tete.gameObject.SetActive(true);
            targetTime = DateTime.Now.AddSeconds(intervalTime);
        }

    }
    // Update is called once per frame
    void Update()
    {
        if (targetTime != DateTime.MinValue)
        {
            // Remaining seconds come from wall-clock time; reaching zero or below ends the
            // cooldown.
            float second = (float)targetTime.Subtract(DateTime.Now).TotalSeconds;
            downTime_tete.text = Tool.TimeConversion(second)+"";
            if (second <= 0f)
            {
                GetComponent<Button>().interactable = true;
                downTime_tete.gameObject.SetActive(false);
                targetTime = DateTime.MinValue;
            }
        }
        else
        {
            downTime_tete.gameObject.SetActive(false);
            GetComponent<Button>().interactable = true;

        }

    }
}

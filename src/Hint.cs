/*
 * Hint panel that shows a message and runs a caller's action when its button is clicked; the child
 * Text named hint_text and the first child Button are found once and cached.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class Hint : MonoBehaviour
{
    private Text hint_text;
    Text Hint_text
    {
        get
        {
            if (hint_text == null)
            {
                hint_text = transform.Find("hint_text").GetComponent<Text>();
            }
            return hint_text;
        }
    }

    private Button actionButton;
    Button ActionButton
    {
        get
        {
            if (actionButton == null)
            {
                actionButton = transform.GetComponentInChildren<Button>();
            }
            return actionButton;
        }
    }

    public void SetData(string des, Action action)
    {
        Hint_text.text = des;
        // Clearing first makes each SetData replace the previous callback, so a click runs only
        // the latest action instead of every action set so far.
        ActionButton.onClick.RemoveAllListeners();
        ActionButton.onClick.AddListener(() =>
        {
            action?.Invoke();

        });
    }
}

/*
 * Loads the Tooltip prefab under the first CanvasScaler found, sets its text, then after one
 * second moves it up 100 units over half a second and fades it out.
 */
using UnityEngine;
using DG.Tweening;
public class Tooltip
{
    static Transform canvas;

    public static void ShowTooltip(string content)
    {
        if (canvas == null)
        {
            canvas = GameObject.FindObjectOfType<UnityEngine.UI.CanvasScaler>().transform;
        }

        var go = Resources.Load<GameObject>("Tooltip");
        go = GameObject.Instantiate(go, canvas);
        go.GetComponentInChildren<UnityEngine.UI.Text>().text = content;

        Sequence sequence = DOTween.Sequence();
        sequence.Insert(1, go.transform.DOLocalMoveY(go.transform.localPosition.y + 100, 0.5f));
        // The fade is appended after the rise, and its completion destroys the instance, so each
        // call cleans up its own copy.
        sequence.Append(go.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(() => GameObject.Destroy(go)));

    }
}

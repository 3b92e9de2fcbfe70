/*
 * One sign-in day cell: SetData shows the unclaimed state with empty award text, and SetGet shows
 * the claimed state with the get_icon background.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingInGrid : MonoBehaviour
{

    public Text day;
    public Text awardNum;
    public Sprite get_icon;


    public GameObject getImage;
    public void SetData()
    {

        getImage.SetActive(false);
        awardNum.text = "";
    }
    public void SetGet()
    {

        getImage.SetActive(true);
        awardNum.gameObject.SetActive(false);
        GetComponent<Image>().sprite = get_icon;
    }
}

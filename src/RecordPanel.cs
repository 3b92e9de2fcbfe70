/*
 * Lists the records returned by HttpTool.WXQuery as rows cloned from the gameObject template under
 * parent, reusing rows between openings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RecordPanel : BaseUI
{
    public Button back;
    public GameObject gameObject;
    public Transform parent;




    /// <summary>
    /// Rows created so far, indexed in step with the query result; it only grows, and surplus rows
    /// are hidden.
    /// </summary>
    List<GameObject> queryList = new List<GameObject>();


    public override string UIPrefabName => "";

    public override string UIDescribe => "";

    public override void Init()
    {
        base.Init();
        back.onClick.AddListener(() =>
        {
            UnityDoDesSingle<UIManager>.Get.HideUI<RecordPanel>();
        });
    }

    public override void Open(BaseUIData data = null)
    {
        base.Open(data);

        // Rows are filled inside the callback, so the list changes only when WXQuery invokes it.
        UnityDoDesSingle<HttpTool>.Get.WXQuery((l) =>
        {
            for (int i = 0; i < l.Count; i++)
            {
                // Index i needs a new row only when fewer than i + 1 rows exist; with 2 rows and 3
                // results, rows 0 and 1 are reused and row 2 is created.
                if (queryList.Count < i + 1)
                {
                    var obj = GameObject.Instantiate(gameObject, parent);
                    // fee is scaled by 0.01, so a fee of 150 is shown as 1.5.
                    obj.transform.Find("jine").GetComponent<Text>().text = (l[i].fee * 0.01).ToString();
                    obj.transform.Find("driqi").GetComponent<Text>().text = "到账日期：" + l[i].time_fmt;
                    obj.transform.Find("sriqi").GetComponent<Text>().text = "申请日期：" + l[i].time_fmt;
                    queryList.Add(obj);
                }
                else
                {
                    var obj = queryList[i];
                    obj.SetActive(true);
                    obj.transform.Find("jine").GetComponent<Text>().text = (l[i].fee * 0.01).ToString();
                    obj.transform.Find("driqi").GetComponent<Text>().text = "到账日期：" + l[i].time_fmt;
                    obj.transform.Find("sriqi").GetComponent<Text>().text = "申请日期：" + l[i].time_fmt;
                }
            }
            // Rows left from a longer earlier result are hidden; 5 stored rows and 3 results hide
            // rows 3 and 4.
            for (int i = l.Count; i < queryList.Count; i++)
            {
                queryList[i].SetActive(false);
            }
        });

    }





}

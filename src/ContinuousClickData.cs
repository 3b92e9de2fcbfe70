/*
 * UI open data carrying one integer, planeenum, that defaults to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinuousClickData:BaseUIData
{
    public int planeenum = 0;
}

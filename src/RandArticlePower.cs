/*
 * Runs the power gauge. A slider swings between its limits while a needle mirrors its value as an
 * angle, and the value where it stops is graded by symmetric bands around the centre. Init resets
 * the gauge and optionally the band layout, AddPowerValue is stepped by the caller each tick, and
 * Judge grades the current value. SetArticlePower can draw bands as rotated, partly filled copies
 * of a template, and these are tracked so a later reset destroys them.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;

public class RandArticlePower : MonoBehaviour
{
    public float speed = 0.3f;//能量滑动速度

    private ArticleScope[] _1bei = new ArticleScope[2];
    private ArticleScope[] _08bei = new ArticleScope[2];
    private ArticleScope[] _06bei = new ArticleScope[2];
    private ArticleScope[] _04bei = new ArticleScope[2];
    private ArticleScope[] _02bei = new ArticleScope[2];

    public Text text;
    public Text maxPower_text;
    [SerializeField()] [Header("最大的力量")] public float maxPower = 200;


    private List<GameObject> stripList = new List<GameObject>();//用于生成的小条
    public Transform zhizhen;//指针
    public RectTransform greengo;
    public RectTransform bluego;
    public RectTransform greenParant;
    public RectTransform blueParant;

    private ArticleScope blueScope;
    public float maxAngle;//最大的值
    public float minAngle;//最小的值
    private RectTransform thisrectTransform;//背景的框
    private Slider slider;
    private float currSpeed;
    void Start()
    {
        
    }
    public void Init(bool isRestPwoerNum = true)
    {
        thisrectTransform = GetComponent<RectTransform>();
        slider = GetComponent<Slider>();
        currSpeed = speed;
        // The band layout and strips are rebuilt only on request, so several rounds can share one
        // layout, while the slider and needle are reset every time.
        if (isRestPwoerNum)
        {
            foreach (var item in stripList)
            {
                Destroy(item);
            }
            stripList.Clear();
            SetFixedPower();
            maxPower_text.text = maxPower.ToString();
        }
        slider.maxValue = maxPower;
        // The gauge restarts at 1 and currSpeed is reset to the positive speed above, so each
        // round first moves upward.
        slider.value = 1;
        zhizhen.rotation = Quaternion.Euler(0, 0, minAngle);
    }
    private float Jspeed()
    {
        // The middle of the range, from 30% to 70% of maxPower, is crossed 1.5 times faster.
        if (slider.value > (maxPower * 0.3f) && slider.value < (maxPower * 0.7f))
        {
            return 1.5f;
        }
        return 1;
    }
    public float AddPowerValue()
    {
        // Each step moves maxPower * currSpeed * Jspeed. The slider clamps at its limits, so a
        // step landing exactly on max or 0 flips direction. With maxPower 200 and speed 0.3 the
        // value goes from 1 to 61, then from 61 to 151 at 1.5x, then to 211, which is clamped to
        // 200 and reverses.
        slider.value += maxPower * currSpeed * Jspeed();
        if (slider.value == slider.maxValue || slider.value == 0)
        {
            currSpeed = -currSpeed;
        }
        zhizhen.rotation = Quaternion.Euler(0, 0, ComputingAngle(slider.value, maxPower));
        return Mathf.RoundToInt(slider.value);
    }

    /// <summary>
    /// 设置固定的力量值
    /// </summary>
    private void SetFixedPower()
    {
        //小值
        float everyScope = maxPower / 11;
        // maxPower is cut into 11 equal segments. The blue perfect band is segment 5, the middle
        // one, and each array pair takes the two segments at equal distance on either side, out to
        // segments 0 and 10. With maxPower 200 each segment is about 18.18, so blue spans about
        // 90.9 to 109.1.
        blueScope.startScope = everyScope * 5;
        blueScope.endScope = everyScope * 6;
        _1bei[0].startScope = everyScope * 4;
        _1bei[0].endScope = everyScope * 5;
        _1bei[1].startScope = everyScope * 6;
        _1bei[1].endScope = everyScope * 7;
        //0.8
        _08bei[0].startScope = everyScope * 3;
        _08bei[0].endScope = everyScope * 4;
        _08bei[1].startScope = everyScope * 7;
        _08bei[1].endScope = everyScope * 8;
        //0.6
        _06bei[0].startScope = everyScope * 2;
        _06bei[0].endScope = everyScope * 3;
        _06bei[1].startScope = everyScope * 8;
        _06bei[1].endScope = everyScope * 9;
        //0.4
        _04bei[0].startScope = everyScope * 1;
        _04bei[0].endScope = everyScope * 2;
        _04bei[1].startScope = everyScope * 9;
        _04bei[1].endScope = everyScope * 10;
        //0.2
        _02bei[0].startScope = everyScope * 0;
        _02bei[0].endScope = everyScope * 1;
        _02bei[1].startScope = everyScope * 10;
        _02bei[1].endScope = everyScope * 11;

    }

    /// <summary>
    /// 随机生成一个区间
    /// </summary>
    private void Rand()
    {
        //小值
        float smalbili = UnityEngine.Random.Range(0.03f, 0.06f);
        blueScope.startScope = UnityEngine.Random.Range(maxPower / 2, maxPower - (int)(maxPower * smalbili));
        blueScope.endScope = blueScope.startScope + (int)(maxPower * smalbili);
        Debug.Log(string.Format("蓝色------开始-----{0}结束--------{1}", blueScope.startScope, blueScope.endScope));
        //1
        for (int i = 0; i < 11; i++)
        {
            float bei1bili = UnityEngine.Random.Range(0.04f, 0.1f);
            _1bei[i].startScope = UnityEngine.Random.Range(maxPower / 1.5f, maxPower - (int)(maxPower * bei1bili));
            _1bei[i].endScope = _1bei[i].startScope + (int)(maxPower * bei1bili);
            Debug.Log(string.Format("绿色-------开始-----{0}结束--------{1}", _1bei[i].startScope, _1bei[i].endScope));
        }
    }

    /// <summary>
    /// 设置力量
    /// </summary>
    /// <param name="blueScope">蓝色区间</param>
    /// <param name="greenScopes">绿色区间</param>
    public void SetArticlePower(ArticleScope blueScope, params ArticleScope[] greenScopes)
    {
        Generate(bluego, blueParant, blueScope);
        Generate(greengo, greenParant, greenScopes);
    }
    private void Generate(Transform go, Transform parant, params ArticleScope[] Scopes)
    {
        // The template is hidden and only copied. Each copy is kept in stripList so that Init can
        // destroy it.
        go.gameObject.SetActive(false);
        for (int i = 0; i < Scopes.Length; i++)
        {
            ArticleScope _tmpArtScope = Scopes[i];
            Transform _tmpgo = Instantiate(go, parant);
            stripList.Add(_tmpgo.gameObject);
            _tmpgo.gameObject.SetActive(true);
            RectTransform _tmprect = _tmpgo.GetComponent<RectTransform>();
            NewSetPointSize(_tmpArtScope, _tmprect);
        }
    }
    private void SetPointSize(ArticleScope resscope, RectTransform rectgo)
    {

        float Startoffset = (thisrectTransform.sizeDelta.x) * (resscope.startScope / maxPower) - thisrectTransform.sizeDelta.x / 2;
        rectgo.localPosition = new Vector2(-thisrectTransform.sizeDelta.x / 2, 0);
        rectgo.DOLocalMoveX(Startoffset, 0.3f).SetEase(Ease.OutBack);
        float Endoffset = (thisrectTransform.sizeDelta.x) * (resscope.endScope / maxPower) - thisrectTransform.sizeDelta.x / 2;
        rectgo.sizeDelta = new Vector2(Endoffset - Startoffset, rectgo.sizeDelta.y);
    }

    private void NewSetPointSize(ArticleScope resscope, RectTransform rectgo)
    {
        // The fill is a third of the band's share of the range, so a band spanning all of maxPower
        // fills 0.333 of the image. The strip is then turned over one second to its start's angle,
        // using the same mapping as ComputingAngle.
        double sub = (double)(resscope.endScope - resscope.startScope) / maxPower;
        double currnum = 0.333 * sub;
        rectgo.GetChild(0).GetComponent<Image>().fillAmount = (float)currnum;
        float x = resscope.startScope / maxPower;
        float zhi = this.minAngle + (maxAngle - minAngle) * x;//计算要旋转的角度
        rectgo.DORotate(new Vector3(0, 0, zhi), 1);
    }
    public float GetMaxPower()
    {
        return maxPower;
    }
    public float Judge(out int Power)
    {
        // Grades the slider's raw value, not the rounded number that AddPowerValue returns.
        return Judge(slider.value, out Power);
    }
    /// <summary>
    /// 判断力量量值是哪个区间的
    /// </summary>
    private float Judge(float rawValue, out int power)
    {
        // Every band is tested with the raw value; power is the rounded value shown.
        power = Mathf.RoundToInt(rawValue);
        if (blueScope.Contain(rawValue))
        {
            Debug.Log("完美");
            return 1.2f;
        }
        else
        {
            Debug.LogWarning("能量" + power.ToString());
            float everyScope = maxPower / 11;
            // Rebuilds the band pairs from the centre outward instead of reading the stored
            // arrays. For each i, the front band covers segments i-1 to i and its mirror covers
            // 11-i to 12-i; i=5, next to blue, scores 1.1, falling to 0.7 for i=1 at the ends.
            // Example: with maxPower 200, a value of 120 lies in 109.1 to 127.3 and scores 1.1.
            for (int i = 5;i>=1; i--)
            {
                var fontScope = new ArticleScope(everyScope * ((i) - 1), everyScope * ((i)));
                var behindScope = new ArticleScope(everyScope * ((5) + ((5) - (i) + 1)), everyScope * ((5) + ((5) - (i) + 2)));

                if (fontScope.Contain(rawValue) || behindScope.Contain(rawValue))
                {
                    if(5==i) return 1.1f;
                    if(4 == i) return 1f;
                    if(3 == i) return 0.9f;
                    if (2 == i) return 0.8f;
                    if (1 == i) return 0.7f;
                }
            }        
        }
        // A value matching no band scores 0.
        return 0;
    }
    /// <summary>
    /// 计算当前值应该旋转多少
    /// </summary>
    private float ComputingAngle(float num, float max)
    {
        // Maps the value to an angle linearly: with minAngle 0 and maxAngle 180, a value of 50 out
        // of 200 gives 45.
        float bili = num / max;//计算当前num占max的比例
        float x = this.maxAngle - minAngle;
        float zhi = this.minAngle + x * bili;//计算要旋转的角度
        return zhi;
    }
    /// <summary>
    /// 加速度模拟移动过程
    /// </summary>
    /// <param name="from">当前数值</param>
    /// <param name="to">终止数值</param>
    /// <param name="i">步数</param>
    private float AcceleratedSpeed(float from, float to, float i)
    {
        if (from >= to)
        {
            return to;
        }
        return from += i;
    }
}

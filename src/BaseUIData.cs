using UnityEngine;

/// <summary>
/// UI数据传递类
/// </summary>
public class BaseUIData
{

}

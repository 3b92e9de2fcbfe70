/*
 * Callback holder that HttpControl fires after a successful request.
 */
using System;
using UnityEngine;

//Http通讯事件
public class HttpIncident
{
    //成功时的委托
    public Action<string> OnCompleted;

    public Action<int, Texture> TextureCompleted;
}

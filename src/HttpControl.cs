/*
 * Wraps one UnityWebRequest in a coroutine. A constructor stores the url and, depending on the
 * overload, a JSON body, an Authorization token, a method flag or a texture index. The caller then
 * runs SendMsg or GetIcon with StartCoroutine. Results go out through the HttpIncident callbacks
 * and the optional action, and GetIsWancheng becomes true only after a successful reply. Each run
 * creates and disposes its own request.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

//Http通讯基类
public class HttpControl
{
    /// <summary>
    /// 请求类型  1 POST  2 GET
    /// </summary>
    int method = 1;
    /// <summary>
    /// 请求地址
    /// </summary>
    private string url;
    /// <summary>
    /// 请求内容
    /// </summary>
    public string content;
    /// <summary>
    /// token
    /// </summary>
    private string token;
    /// <summary>
    /// Callers assign OnCompleted or TextureCompleted here before starting the coroutine.
    /// </summary>
    public HttpIncident incident = new HttpIncident();
    /// <summary>
    /// 纹理的索引
    /// </summary>
    private int textureIndex;
    /// <summary>
    /// 请求是否完成
    /// </summary>
    private bool isWancheng;
    public HttpControl(string url, string content, string token,int method = 1)
    {
        this.url = url;
        this.content = content;
        this.token = token;
        isWancheng = false;
        this.method = method;
    }

    public HttpControl(string url, int textureIndex = 1)
    {
        this.url = url;
        isWancheng = false;
        this.textureIndex = textureIndex;
    }

    /// <summary>
    /// A url-only call picks this overload over the textureIndex one, so textureIndex stays 0 and
    /// method stays 1, POST.
    /// </summary>
    public HttpControl(string url)
    {
        this.url = url;
        isWancheng = false;
    }

    public IEnumerator SendMsg(Action action = null)
    {
        Debug.Log("请求地址：" + url);
        UnityWebRequest webRequest = new UnityWebRequest(url, method == 1 ? "POST" : "GET");
        byte[] bytes;
        // Empty or null content attaches no upload handler, so the request goes out with no body.
        if (content != "" && content !=null)
        {
            bytes = Encoding.UTF8.GetBytes(content);
            webRequest.uploadHandler = new UploadHandlerRaw(bytes);
        }
        webRequest.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
        webRequest.SetRequestHeader("Authorization", token);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        UnityWebRequestAsyncOperation yielder = webRequest.SendWebRequest();
        yield return yielder;
        // On any error only a log is written: callbacks and action never fire, and GetIsWancheng
        // stays false.
        if (yielder.webRequest.isDone && yielder.webRequest.error == null)
        {
            Debug.Log("\n请求地址：" + url +  "\ns网络请求返回数据" + yielder.webRequest.downloadHandler.text );
            try
            {
                // Exceptions thrown by OnCompleted or action are caught and logged, leaving
                // GetIsWancheng false but still reaching Dispose.
                if (yielder.webRequest.downloadHandler.text != null)
                {
                    //通知回调
                    incident?.OnCompleted?.Invoke(yielder.webRequest.downloadHandler.text);
                    action?.Invoke();
                    isWancheng = true;
                }
            }
            catch(Exception e) 
            {
                Debug.Log(e);
                Debug.Log("请求出错！！！！！！！！！！！！");
            }
        }
        else
        {
            Debug.Log("error receiving.");
        }
        webRequest.Dispose();
    }

    public IEnumerator GetIcon(Action<Texture> action = null)
    {
        // An empty url ends the coroutine at once without calling any callback.
        if(url == "")
        {
            yield break;
        }

        UnityWebRequest webRequest = new UnityWebRequest(url);
        DownloadHandlerTexture texture = new DownloadHandlerTexture();

        webRequest.downloadHandler = texture;
        UnityWebRequestAsyncOperation yielder = webRequest.SendWebRequest();
        yield return yielder;
        if (yielder.webRequest.isDone && yielder.webRequest.error == null)
        {
            //封装好Texture
            // 调用回调函数返回
            action?.Invoke(texture.texture);
            //传出一个Texture2D
            incident.TextureCompleted?.Invoke(textureIndex, texture.texture);
            //完成状态为真
            isWancheng = true;
        }
        else
        {
            Debug.Log("error receiving.");
        }
        webRequest.Dispose();
    }


    public bool GetIsWancheng { get { return isWancheng; } }
}

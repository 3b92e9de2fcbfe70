/*
 * Creates the Java object named from the app identifier plus ".Ashake" on the first LogIn, calls
 * Init on it once, and reuses it for later calls.
 */
using UnityEngine;
public class WXTool
{
    static AndroidJavaObject m_ajc;

    public static void LogIn(string goName, string funName)
    {
        if (m_ajc == null)
        {
            m_ajc = new AndroidJavaObject(Application.identifier + ".Ashake");
            m_ajc.Call("Init");
        }

        m_ajc.Call("openWechatLogin", goName, funName);
    }



    /// <summary>
    /// m_ajc is created only in LogIn, so LogIn must have run before this is called.
    /// </summary>
    public void UPWX()
    {
        m_ajc.Call("ClickShake", "sdsfss");
    }
}

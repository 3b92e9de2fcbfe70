// Stands in for the Unity Android player class (com.unity3d.player.UnityPlayer): the current
// activity, and UnitySendMessage, which the phone's Java code uses to call a method on a named
// GameObject.
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();

        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            GameObject obj = GameObject.Find(gameObjectName);
            if (obj == null)
            {
                Debug.Log("UnitySendMessage: no GameObject " + gameObjectName);
                return;
            }
            obj.SendMessage(methodName, message);
        }
    }
}

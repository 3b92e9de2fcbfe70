using UnityEngine;

public class JsonTool
{ 
    public static void Save<T>(T jsonclass, string key=null)
    {
        var jsonstr = JsonUtility.ToJson(jsonclass);
        // The record is stored under the given key, or else under the type's name, which is the key
        // Read uses when no name is given.
        PlayerPrefs.SetString(key ?? typeof(T).Name, jsonstr);
    }

    public static T Read<T>(string key=null) where T:new()
    {
        key = key??typeof(T).Name;
        if (PlayerPrefs.HasKey(key))
        {
            var jsonstr = PlayerPrefs.GetString(key);
            var jsonclass = JsonUtility.FromJson<T>(jsonstr);
            return jsonclass;
        }

        // When no key is stored, a new T with its field defaults is returned.
        return new T();


    }
}

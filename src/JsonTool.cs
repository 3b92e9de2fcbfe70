using UnityEngine;

public class JsonTool
{ 
    public static void Save<T>(T jsonclass, string path=null)
    {
        var jsonstr = JsonUtility.ToJson(jsonclass);
        // The record is stored under the given path, or else under the type's name, which is the key
        // Read uses when no name is given.
        PlayerPrefs.SetString(path ?? typeof(T).Name, jsonstr);
    }

    public static T Read<T>(string FileName=null) where T:new()
    {
        FileName = FileName??typeof(T).Name;
        if (PlayerPrefs.HasKey(FileName))
        {
            var jsonstr = PlayerPrefs.GetString(FileName);
            var jsonclass = JsonUtility.FromJson<T>(jsonstr);
            return jsonclass;
        }

        // When no key is stored, a new T with its field defaults is returned.
        return new T();


    }
}

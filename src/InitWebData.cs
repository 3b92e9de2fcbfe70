/*
 * Requests four Android permissions one at a time, then loads scene 1. OlderVersion asks for the
 * permission at permissionIndex or, if it is already granted, advances the index and recurses.
 * When the app regains focus after a permission dialog, OnApplicationFocus moves on to the next
 * entry whether or not the user granted it. After the last entry the scene at build index 1 is
 * loaded.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Android;
using UnityEngine.SceneManagement;

public class InitWebData : MonoBehaviour
{

    public InitWebData()
    {
        // The list order sets the order of the permission requests.
        _olderPermissionName = new List<string>
        {
            "android.permission.READ_EXTERNAL_STORAGE",
            "android.permission.WRITE_EXTERNAL_STORAGE",
            "android.permission.ACCESS_FINE_LOCATION",
            "android.permission.READ_PHONE_STATE"
        };
    }

    private List<string> _olderPermissionName;
    int permissionIndex = 0;
    // Start is called before the first frame update
    void Start()
    {
        OlderVersion();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void LoadLoadingScene()
    {
        SceneManager.LoadScene(1);
    }

    async void ceshi()
    {
        await System.Threading.Tasks.Task.Delay(System.TimeSpan.FromSeconds(1));
    } 

    private void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            // Each regained focus advances the index, so a denied permission is not asked again
            // and the last focus event loads the scene.
            if (permissionIndex < _olderPermissionName.Count - 1)
            {
                permissionIndex++;
                OlderVersion();
            }
            else
            {
                LoadLoadingScene();
            }
        }
    }
    void OlderVersion()
    {
        if (!Permission.HasUserAuthorizedPermission(_olderPermissionName[permissionIndex]))
        {
            Permission.RequestUserPermission(_olderPermissionName[permissionIndex]);
        }
        else if (permissionIndex < _olderPermissionName.Count - 1)
        {
            permissionIndex++;
            OlderVersion();
        }
        else
        {
            LoadLoadingScene();
        }
    }
}

using UnityEngine;


/// <summary>
/// Both Unity message methods are empty, so this component does nothing.
/// </summary>
public class RunGame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

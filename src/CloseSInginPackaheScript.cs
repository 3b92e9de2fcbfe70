using UnityEngine;
using UnityEngine.UI;

public class CloseSInginPackaheScript : MonoBehaviour
{
    private Button closeSinginPackage_But;
    // Start is called before the first frame update
    void Start()
    {
        closeSinginPackage_But = transform.GetComponent<Button>();
        closeSinginPackage_But.onClick.AddListener(CloseSin);
    }
    private void CloseSin()
    {
        Destroy(transform.parent.gameObject);
    }
}

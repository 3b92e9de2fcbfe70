/*
 * An empty MonoBehaviour with no fields or behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingInPanel : MonoBehaviour
{

  
}

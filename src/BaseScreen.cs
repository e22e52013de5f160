/*
 * Base for screen components; SetActive shows or hides the given object.
 */
using UnityEngine;

public class BaseScreen : MonoBehaviour
{
    protected void SetActive(bool value, GameObject obj)
    {
        obj.gameObject.SetActive(value);
    }
}

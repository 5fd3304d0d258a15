/*
 * Hands its parent object to ActiveObjectManager as the newly active element.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClickHandler : MonoBehaviour
{
    public void OnClick()
    {
        ActiveObjectManager.instance.ActivateObject(transform.parent.gameObject);
    }
}

using UnityEngine;
using UnityEngine.SceneManagement;

public class ClickHandler : MonoBehaviour
{
    public void OnCLick()
    {
        ActiveObjectManager.instance.ActivateObject(transform.parent.gameObject);
    }
}

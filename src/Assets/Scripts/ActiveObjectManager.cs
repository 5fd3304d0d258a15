/*
 * Switches which child ElementInput takes keyboard input. Activating one child deactivates all the
 * others, and the parameterless overload deactivates them all. The child list is cached once in
 * Start, so children added later are not touched.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ActiveObjectManager : MonoBehaviour
{
    public static ActiveObjectManager instance;
    GameObject[] children;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Every direct child needs an ElementInput, or the GetComponent calls below return null
        // and the calls on them throw.
        children = new GameObject[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            children[i] = transform.GetChild(i).gameObject;
        }
    }

    public void ActivateObject(GameObject obj)
    {

        foreach (GameObject child in children)
        {
            if (child != obj)
            {
                child.GetComponent<ElementInput>().Deactivate();
            }
        }
        obj.GetComponent<ElementInput>().Activate();
        Debug.Log("Activated Object: " + obj.name);
    }

    public void ActivateObject()
    {
        foreach (GameObject child in children)
        {
            child.GetComponent<ElementInput>().Deactivate();
        }
    }
}

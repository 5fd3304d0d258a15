using UnityEngine;
using UnityEngine.SceneManagement;

public class ActiveObjectManager : MonoBehaviour
{
    public static ActiveObjectManager instance;
    GameObject[] childs;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        childs = new GameObject[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            childs[i] = transform.GetChild(i).gameObject;
        }
    }

    public void ActivateObject(GameObject obj)
    {

        foreach (GameObject child in childs)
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
        foreach (GameObject child in childs)
        {
            child.GetComponent<ElementInput>().Deactivate();
        }
    }
}

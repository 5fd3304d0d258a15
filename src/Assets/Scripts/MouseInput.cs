/*
 * Turns a left click into a selection. A ray from the main camera through the cursor, up to 100
 * units long, triggers the ClickHandler of a collider tagged UsableObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MouseInput : MonoBehaviour
{
    public static MouseInput instance;

    private void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit, 100))
            {
                if (hit.collider.CompareTag("UsableObject"))
                {
                    hit.collider.GetComponent<ClickHandler>().OnClick();
                }
            }
        }
    }
}

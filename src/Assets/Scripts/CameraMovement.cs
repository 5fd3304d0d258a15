/*
 * Scrolls the camera vertically when the mouse touches the top or bottom screen edge. The edge
 * moves an invisible dummy object within cameraYMinMax, and the camera eases toward that dummy
 * every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraMovement : MonoBehaviour
{
    public static CameraMovement instance;
    public Vector2 cameraYMinMax;
    public GameObject cameraDummy;

    public float camSpeed;

    Vector3 mousepos;
    Vector3 camCurVelocity;
    int screenHeight;

    private void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        screenHeight = Screen.height;
        mousepos = Input.mousePosition;
        mousepos = new Vector3(mousepos.x, mousepos.y, 15);

        // At the top edge the dummy rises by 0.1 * camSpeed * deltaTime (camSpeed 50 at 0.02 s
        // gives 0.1 units), or snaps to the maximum y once it has reached it.
        if (mousepos.y >= screenHeight-1)
        {
            cameraDummy.transform.position = new Vector3(
                cameraDummy.transform.position.x, (cameraDummy.transform.position.y >= cameraYMinMax.y ) ? cameraYMinMax.y : cameraDummy.transform.position.y + (0.1f * camSpeed * Time.deltaTime), cameraDummy.transform.position.z);
            
        }
        if (mousepos.y <= 0)
        {
            cameraDummy.transform.position = new Vector3(
                cameraDummy.transform.position.x, (cameraDummy.transform.position.y <= cameraYMinMax.x ) ? cameraYMinMax.x : cameraDummy.transform.position.y - (0.1f * camSpeed * Time.deltaTime), cameraDummy.transform.position.z);
            
        }

        // SmoothDamp with 0.2 s smoothing trails the dummy, so any script that moves the dummy
        // also steers the camera.
        transform.position = Vector3.SmoothDamp(transform.position, cameraDummy.transform.position, ref camCurVelocity, 0.2f);

    }


}

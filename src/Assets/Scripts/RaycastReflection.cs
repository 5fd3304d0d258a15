/*
 * CheckWin traces a bouncing ray from this object's forward direction, then moves the echo object
 * through the collected hit points with a LeanTween sequence while the camera follows it. When the
 * sequence ends, the echo and the camera go back to where they started. If the ray reached a
 * Treasure collider, the win popup appears and selection and clicking are switched off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;




    public class RaycastReflection : MonoBehaviour
    {
        public int nReflections = 2;
        public GameObject echo;
        public Button startButton;
        public GameObject winPopup;

        private Transform goTransform;
        private Ray ray;
        private RaycastHit hit;
        private Vector3 inDirection;
        private int nPoints;
        private List<Vector3> reflectionPoints;

        Vector3 echoStartPos;

        bool won;
        bool tweening;

        Vector3 cameraDummyStartPos;
        private void Awake()
        {
            goTransform = GetComponent<Transform>();
        }

        private void Update()
        {
            // While the echo animates, the camera dummy tracks the echo's height, kept no lower
            // than the camera's minimum y, so CameraMovement eases the view after it.
            if (tweening)
            {

            CameraMovement.instance.cameraDummy.transform.position = new Vector3(
                CameraMovement.instance.cameraDummy.transform.position.x, (echo.transform.position.y >= CameraMovement.instance.cameraYMinMax.x) ? echo.transform.position.y : CameraMovement.instance.cameraYMinMax.x, CameraMovement.instance.transform.position.z);
            }
        }

    public void CheckWin()
    {
        startButton.interactable = false;
        // Stored so the final step of the sequence can return the echo and the camera.
        echoStartPos = echo.transform.position;
        Debug.Log(echoStartPos);
        cameraDummyStartPos = CameraMovement.instance.cameraDummy.transform.position;
        // Must run before the sequence is built, since it refills reflectionPoints.
        CastRays();

        Debug.Log("Test 2");

        LTSeq seq = LeanTween.sequence();
        tweening = true;
        echo.GetComponent<AudioSource>().Play();

        Debug.Log(reflectionPoints.Count);
        for (int i = 0; i < reflectionPoints.Count; i++)
        {
            echo.transform.LookAt(reflectionPoints[i]);
            // Each leg lasts a tenth of its length in seconds, so a leg from (0,0,0) to (0,10,0)
            // takes 1 s. The first leg is measured from the echo's current position.
            seq.append(LeanTween.move(echo, reflectionPoints[i], Vector3.Distance(i == 0 ? echo.transform.position : reflectionPoints[i - 1], reflectionPoints[i]) * 0.1f));
            
            Debug.Log("Sequence Appended");
        }
        // A zero-length move back to the start runs last, so its completion callback fires after
        // every leg has played.
        seq.append(LeanTween.move(echo, echoStartPos, 0f).setOnComplete(() =>
        {


            startButton.interactable = true;
            tweening = false;
            CameraMovement.instance.cameraDummy.transform.position = cameraDummyStartPos;
            if (won)
        {
            winPopup.SetActive(true);
            ActiveObjectManager.instance.ActivateObject();
            MouseInput.instance.enabled = false;
            GameObject[] obj = GameObject.FindGameObjectsWithTag("UsableObject");
            foreach (GameObject go in obj)
            {
                go.SetActive(false);
            }

        }
        }));
    }

        public void CastRays()
    {
        // The local copy bounds the loop and is lowered to stop tracing early.
        int myNReflections = nReflections;
        reflectionPoints = new List<Vector3>();

        // The main casts hit every layer except layer 8.
        int layerMask = 1 << 8;
        layerMask = ~layerMask;

        nReflections = Mathf.Clamp(nReflections, 1, nReflections);
        ray = new Ray(goTransform.position, goTransform.forward * 10);
        Debug.DrawRay(goTransform.position, goTransform.forward * 100, Color.magenta);

        nPoints = nReflections;

        // Runs up to nReflections + 1 casts: with 2, casts 0, 1 and 2 run. Setting myNReflections
        // to i - 1 ends the loop after the current cast.
        for (int i = 0; i <= myNReflections; i++)
        {
            if (i == 0)
            {
                if (Physics.Raycast(ray.origin, ray.direction, out hit, 100, layerMask))
                {

                    Debug.Log(hit.collider.name);

                    if (hit.collider.CompareTag("Reflector"))
                    {
                        inDirection = Vector3.Reflect(ray.direction, hit.normal);
                        ray = new Ray(hit.point, inDirection);

                        reflectionPoints.Add(hit.point);

                        Debug.DrawRay(hit.point, hit.normal * 3, Color.blue);
                        Debug.DrawRay(hit.point, inDirection * 100, Color.magenta);

                        Debug.Log("Object name: " + hit.transform.name);
                    }
                    else
                    {
                        // A non-reflecting hit ends the path at a point 10 units along the ray
                        // rather than at the hit point. A Treasure hit is recognised only from the
                        // second cast on.
                        reflectionPoints.Add(ray.GetPoint(10));

                        myNReflections = i - 1;
                    }
                }
                else
                {
                    // If nothing is hit at all, the path ends 10 units out. If only a layer-8
                    // collider is hit, no point is added and the next cast reuses the same ray.
                    if (!Physics.Raycast(ray.origin, ray.direction, out hit, 100))
                    {
                        reflectionPoints.Add(ray.GetPoint(10));
                        myNReflections = i - 1;
                    }
                }
            }
            else
            {
                if (Physics.Raycast(ray.origin, ray.direction, out hit, 100, layerMask))
                {

                    if (hit.collider.CompareTag("Reflector"))
                    {
                        inDirection = Vector3.Reflect(inDirection, hit.normal);
                        ray = new Ray(hit.point, inDirection);

                        reflectionPoints.Add(hit.point);

                        Debug.DrawRay(hit.point, hit.normal * 3, Color.blue);
                        Debug.DrawRay(hit.point, inDirection * 100, Color.magenta);

                        Debug.Log("Object name: " + hit.transform.name);
                    }
                    else if (hit.collider.CompareTag("Treasure"))
                    {
                        reflectionPoints.Add(hit.point);
                        won = true;
                    }
                    else
                    {
                        reflectionPoints.Add(ray.GetPoint(10));
                        myNReflections = i - 1;
                    }
                }
                else
                {
                    if (!Physics.Raycast(ray.origin, ray.direction, out hit, 100))
                    {
                        reflectionPoints.Add(ray.GetPoint(10));
                        myNReflections = i - 1;
                    }
                }
            }
        }
        Debug.Log(reflectionPoints.Count);
    }
    }

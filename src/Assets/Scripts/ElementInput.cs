/*
 * Moves or rotates its object from the keyboard, but only while it is active. ActiveObjectManager
 * flips that state, and each flip also swaps which of two indicator objects is shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ElementInput: MonoBehaviour
{
    /// <summary>
    /// 0 moves along y with W/S, 1 moves along x with A/D, 2 rotates with Q/E; any other value
    /// ignores input.
    /// </summary>
    public int moveMode;
    public float speed;
    /// <summary>
    /// Position limits, where x is the minimum and y is the maximum. They apply to world y in mode
    /// 0 and to world x in mode 1.
    /// </summary>
    public Vector2 movementMinMax;
    public GameObject texActive, texDeactive;

    bool active;


    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            switch (moveMode)
            {
                case 0:
                    //V-Mover
                    
                    if (Input.GetKey(KeyCode.W))
                    {
                        // Translate moves in local space, so a rotated object travels along its
                        // own axes while the clamp below checks world coordinates.
                        transform.Translate(Vector3.up * speed * Time.deltaTime);
                        if (transform.position.y > movementMinMax.y)
                        {
                            transform.position = new Vector3(transform.position.x, movementMinMax.y, transform.position.z);
                        }
                    }
                    if (Input.GetKey(KeyCode.S))
                    {
                        transform.Translate(-Vector3.up * speed * Time.deltaTime);
                        if (transform.position.y < movementMinMax.x)
                        {
                            transform.position = new Vector3(transform.position.x, movementMinMax.x, transform.position.z);
                        }
                    }
                    break;
                case 1:
                    //H-Mover
                    
                    if (Input.GetKey(KeyCode.A))
                    {
                        transform.Translate(-Vector3.right * speed * Time.deltaTime);
                        if (transform.position.x < movementMinMax.x)
                        {
                            transform.position = new Vector3(movementMinMax.x, transform.position.y, transform.position.z);
                        }
                    }
                    if (Input.GetKey(KeyCode.D))
                    {
                        transform.Translate(Vector3.right * speed * Time.deltaTime);
                        if (transform.position.x > movementMinMax.y)
                        {
                            transform.position = new Vector3(movementMinMax.y, transform.position.y, transform.position.z);
                        }
                    }
                    break;
                case 2:
                    //Rotate Object
                   
                    if (Input.GetKeyDown(KeyCode.Q))
                    {
                        // GetKeyDown fires once per press, so each tap turns exactly 10 degrees
                        // about z, unlike the held-key movement above.
                        transform.Rotate(0, 0, 10);
                    }
                    if (Input.GetKeyDown(KeyCode.E))
                    {
                        transform.Rotate(0, 0, -10);
                    }
                    break;
            }
        }
            
    }

    /// <summary>
    /// Sets the flag and both indicators together, so the shown texture matches the input state.
    /// </summary>
    public void Activate()
    {
        active = true;
        texActive.SetActive(true);
        texDeactive.SetActive(false);
    }

    public void Deactivate()
    {
        active = false;
        texActive.SetActive(false);
        texDeactive.SetActive(true);
    }
}

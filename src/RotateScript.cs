/*
 * Turns the object around its own Y axis by rotateSpeed degrees every frame.
 */
using UnityEngine;

public class RotateScript : MonoBehaviour
{
    public float rotateSpeed;
    void Start ()
    {

    }

    void Update ()
    {
        gameObject.transform.Rotate(0, rotateSpeed, 0);
    }
}

/*
 * Spins the object endlessly around its local X axis, adding rotation degrees every duration
 * seconds at constant speed.
 */
using UnityEngine;
using DG.Tweening;

public class RotationHelper : MonoBehaviour
{
    //Values for rotation on X-axis
    public float duration;
    public int rotation;
    void Start ()
    {
        transform.DORotate(new Vector3(rotation,0,0),duration,RotateMode.LocalAxisAdd).SetLoops(-1).SetEase(Ease.Linear);
    }
}

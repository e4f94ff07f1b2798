using UnityEngine;
using DG.Tweening;
using SWS;

//This script contains custom input methods for walking along a path using the Left and Right keys,
//while playing the walking Animation and pause the movement without accelerating.
public class PathInputDemo : MonoBehaviour
{
    public float speedMultiplier = 10;
    public float progress;
    private splineMove move;
    private Animator animator;
    void Start ()
    {
        animator = GetComponent<Animator>();
        move = GetComponent<splineMove>();
        move.StartMove();
        move.Pause(0);
        progress = 0;
    }

    void Update ()
    {
        // With speedMultiplier 10, this gives 0.1. Times 10 below, holding a key moves 1 second of
        // tween time per real second.
        float adjustedSpeed = speedMultiplier / 100f;
        // This is the full duration including loops, and is used as the upper bound for progress.
        float duration = move.tween.Duration(true);

        //Only progress if the Right-Keys is pressed
        //While clamping the progress between 0 and duration, to avoid acceleration
        if (Input.GetKey("right"))
        {
            progress += Time.deltaTime * 10f * adjustedSpeed;
            // Clamping keeps progress within the tween's range, so it cannot run past the ends and
            // build up extra value.
            progress = Mathf.Clamp(progress, 0, duration);
            move.tween.fullPosition = progress;
        }

        if (Input.GetKey("left"))
        {
            progress -= Time.deltaTime * 10f * adjustedSpeed;
            progress = Mathf.Clamp(progress, 0, duration);
            move.tween.fullPosition = progress;
        }

        if (Input.GetKey("right") || Input.GetKey("left"))
        {
            // At either end, the walk animation stops even while a key is held.
            if (progress != 0 && progress != duration)
            {
                animator.SetFloat("Speed", move.speed);
            }
            else
            {
                animator.SetFloat("Speed", 0);
            }
        }
        else
        {
            animator.SetFloat("Speed", 0);
        }
    }


    /// <summary>
    /// Runs after all Update calls, so the 180° flip is applied after this frame's tween position
    /// change.
    /// </summary>
    private void LateUpdate ()
    {
        //turn 180° around when moving left
        if (Input.GetKey("left"))
        {
            Vector3 turnPos = transform.localEulerAngles;
            turnPos.y += 180;
            transform.localEulerAngles = turnPos;
        }
    }
}

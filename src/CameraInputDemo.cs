/*
 * Holds a spline movement paused at its start and lets the player resume it with the Up arrow.
 * While the tween is stopped, OnGUI draws a box at the right edge showing infoText, which
 * ShowInformation can replace.
 */
using UnityEngine;
using DG.Tweening;
using SWS;
public class CameraInputDemo : MonoBehaviour
{
    private splineMove myMove;
    public string infoText = "Welcome to this customized input example";
    void Start ()
    {
        myMove = gameObject.GetComponent<splineMove>();
        // StartMove builds the tween, and the pause right after it keeps the object at the start
        // until Up is pressed.
        myMove.StartMove();
        myMove.Pause(0);
    }

    void Update ()
    {
        if (myMove.tween == null || myMove.tween.IsPlaying())
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.UpArrow))
            myMove.Resume();
    }

    private void OnGUI ()
    {
        if (myMove.tween != null && myMove.tween.IsPlaying())
            return;
        GUI.Box(new Rect(Screen.width - 150,Screen.height / 2,150,100), string.Empty);
        Rect labelPos = new Rect(Screen.width - 130,Screen.height / 2 + 10,110,90);
        GUI.Label(labelPos,infoText);
    }

    public void ShowInformation (string text)
    {
        infoText = text;
    }
}

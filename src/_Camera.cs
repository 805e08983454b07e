using UnityEngine;
using System.Collections;

/// <summary>
/// Brings the camera to its run view, or to its side view while the tutorial pauses.
/// </summary>
public class _Camera : MonoBehaviour
{
    public Transform runView;
    public Transform sideView;
    public float moveTime = 0.5f;

    void Update()
    {
        // StartGame ends the tutorial's pause: turn back to the run view
        if (Varibles.RotateCameraBack)
        {
            Varibles.RotateCameraBack = false;
            StartCoroutine(_Start());
        }
    }

    public IEnumerator _Start()
    {
        Transform view = Varibles.RotateCamera ? sideView : runView;
        Vector3 from = transform.position;
        transform.rotation = view.rotation;
        // The side view holds until StartGame ends the pause
        for (float t = 0; t < 1 || (view == sideView && Varibles.RotateCamera); t += Time.deltaTime / moveTime)
        {
            transform.position = Vector3.Lerp(from, view.position, t);
            yield return null;
        }
        transform.position = view.position;
    }
}

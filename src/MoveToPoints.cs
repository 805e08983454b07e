/*
 * Eases the object toward showPoint or hidePoint by speed × deltaTime of the remaining gap per
 * call (5/30 each frame), so callers repeat Show or Back every frame.
 */
using UnityEngine;

public class MoveToPoints : MonoBehaviour
{
    public Transform showPoint;
    public Transform hidePoint;
    public float speed = 5f;

    public void Show()
    {
        transform.position = Vector3.Lerp(transform.position, showPoint.position, speed * Time.deltaTime);
    }

    public void Back()
    {
        transform.position = Vector3.Lerp(transform.position, hidePoint.position, speed * Time.deltaTime);
    }
}

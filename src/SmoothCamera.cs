using UnityEngine;

/// <summary>
/// Follows the target, holding it at the viewport point (offsetX, offsetY). Off until StartGame
/// switches it on.
/// </summary>
public class SmoothCamera : MonoBehaviour
{
    public Transform target;
    public float dampTime = 0.7f;
    public float offsetX = 0.4f;
    public float offsetY = -0.2f;
    private Vector3 velocity = Vector3.zero;

    void Update()
    {
        Vector3 point = camera.ViewportToWorldPoint(new Vector3(offsetX, offsetY, target.position.z - transform.position.z));
        Vector3 destination = transform.position + (target.position - point);
        transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
    }
}

/*
 * Switches the object's Animation to its "death" clip on demand.
 */
using UnityEngine;

public class HotdogShopAnimations : MonoBehaviour
{
    public void PlayDeadAnimation()
    {
        animation.CrossFade("death");
    }
}

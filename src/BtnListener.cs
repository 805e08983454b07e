using UnityEngine;

public class BtnListener : MonoBehaviour
{
    // The menu that StartGame hides
    public GameObject StartMenu;
}

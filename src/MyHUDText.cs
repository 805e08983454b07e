/*
 * Shows the text string once in white through the attached HUDText at start.
 */
using UnityEngine;

[RequireComponent(typeof(HUDText))]
public class MyHUDText : MonoBehaviour
{
  public string text;

  // Use this for initialization
  void Start()
  {
    // RequireComponent ensures this lookup finds a HUDText.
    HUDText hudText = GetComponent<HUDText>();
    hudText.Add(text, Color.white, 0f);
  }
}

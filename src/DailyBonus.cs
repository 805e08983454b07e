/*
 * Shows a once-a-day bonus. On load it either restores the normal menu, or hides the menu and
 * turns on gravity for the bonus object. A tap on the claim button adds 500 to the saved score,
 * then the counter runs down one per frame before the menu returns.
 */
using System;
using UnityEngine;

public class DailyBonus : MonoBehaviour
{
    private bool _active;
    private int BCount = 500;

    public GameObject GUIObjects;
    public GameObject Buttons;


    public Transform DailyBonusObject;
    public Transform GetBonusBtn;

    public TextMesh bonusCounter;

    void Start()
    {
        int date = System.DateTime.Now.Day;

        int lastDate = PlayerPrefs.GetInt("Date of daly bonus");

        // The stored value is only the day of the month. On first launch GetInt returns 0, which
        // matches no day, so the bonus shows.
        if (lastDate == date)
        {
            GUIObjects.SetActive(true);
            Buttons.SetActive(true);
            DailyBonusObject.active = false;
        }
        else
        {
            PlayerPrefs.SetInt("Date of daly bonus", date);
            GUIObjects.SetActive(false);
            Buttons.SetActive(false);
            DailyBonusObject.rigidbody.useGravity = true;
            bonusCounter.text = string.Empty + BCount;
        }
    }

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                // _active makes the 500 points a one-time award per scene load, even while the
                // mouse stays held.
                if (hit.transform == GetBonusBtn && !_active)
                {
                    _active = true;
                    int score = PlayerPrefs.GetInt("Player Score") + 500;
                    PlayerPrefs.SetInt("Player Score", score);
                }
            }
        }

        if (_active)
        {
            bonusCounter.text = string.Empty + BCount;
            if (BCount != 0)
            {
                BCount--;
            }

            else
            {
                DailyBonusObject.active = false;
                GUIObjects.SetActive(true);
                Buttons.SetActive(true);
            }
        }
    }
}

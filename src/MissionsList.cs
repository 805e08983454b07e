using UnityEngine;

public class MissionsList : MonoBehaviour
{
    public int[] distanceGoals = { 500, 1000, 5000 };
    public GameObject[] distanceMarks;

    // Shows the mark of each distance goal the best distance has reached
    public void DistanceAchivements()
    {
        for (int i = 0; i < distanceGoals.Length; i++)
        {
            if (PlayerPrefs.GetInt("Distance treveled") >= distanceGoals[i])
            {
                distanceMarks[i].SetActive(true);
            }
        }
    }
}

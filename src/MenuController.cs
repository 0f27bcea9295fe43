/*
 * Writes a score or best score as decimal text into every label of its list, so several labels
 * show one value; an empty list changes nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
    public List<Text> scoreTextes;
    public List<Text> bestScoreTextes;

    public void SetScoreTextes(int score)
    {
        foreach (Text t in scoreTextes)
        {
            t.text = score.ToString();
        }
    }

    public void SetBestScoreTextes(int bestScore)
    {
        foreach (Text t in bestScoreTextes)
        {
            t.text = bestScore.ToString();
        }
    }
}

/*
 * Shows the saved score for the current level, hides itself when that score is below 1, and opens
 * the timer leaderboard on click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClassScoresInterLevel : ClassBaseButton
{
    public Text fieldScores;

    public override void Start()
    {
        base.Start();
        int scores = ClassScores.GetScores(ClassLevelController.NumLevel);
        if (scores < 1)
        {
            gameObject.SetActive(false);
            return;
        }
        fieldScores.text = string.Empty + scores;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        print("ClassBrokenEggsSelector OnPointerClick");
        ClassLinks.ClickLeaderboardTimer();
    }
}

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClassScoresInterLevel : ClassBaseButton
{
    public Text fieldScores;

    public override void Start()
    {
        base.Start();
        int n = ClassScores.GetScores(ClassLevelController.NumLevel);
        // With no score for this level, the label hides itself.
        if (n < 1)
        {
            gameObject.SetActive(false);
            return;
        }
        string bufStr = string.Empty + n;
        fieldScores.text = string.Empty + bufStr;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        // Clicking opens the leaderboard.
        print("ClassBrokenEggsSelector OnPointerClick");
        ClassLinks.ClickLeaderboardTimer();
    }
}

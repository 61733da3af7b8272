/*
 * A button that shows ClassScores.GetTotalScores() and hides itself at start when that total is
 * zero. Clicks go on to ClassLinks.ClickLeaderboardTimer after the base click handling.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClassTimerScoresSelector : ClassBaseButton
{
	public Text textTimer;

	public override void Start()
	{
		base.Start();
		int totalScores = ClassScores.GetTotalScores();
		if (totalScores == 0)
		{
			base.gameObject.SetActive(false);
		}
		else
		{
			textTimer.text = string.Empty + totalScores;
		}
	}

	public override void OnPointerClick(PointerEventData eventData)
	{
		base.OnPointerClick(eventData);
		print("ClassTimerScoresSelector OnPointerClick");
		ClassLinks.ClickLeaderboardTimer();
	}
}

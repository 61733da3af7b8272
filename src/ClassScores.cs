using UnityEngine;
using UnityEngine.UI;

//класс котрый принимает очки за уровень, накидывает их, и в конце сохраняет их без добавления время к счету


public class ClassScores : ClassBaseAnimation {
	/// <summary>
	/// Level score that starts at 1000 and counts down while the level runs; static state lets
	/// other classes start, stop and save it without a reference.
	/// </summary>
	private static ClassScores Scores;

	public static string LEVEL_SCORES = "LEVEL_SCORES";
	private static int CurScores = 1000;
	private static bool IsStopScores = true;
	public GameObject picAndText;

	private static bool IsStartWas;
	
	public Text textScores;

	private int timerPause;
	public int stepPause = 10;//для паузы увеличения рекорда

	public override void Start () {
		base.Start ();

		CurScores = 1000;

		IsStopScores = true;

		IsStartWas = false;//неактивные сначала в меню сидят

		picAndText.SetActive (false);

		Scores = this;
	}

	void FixedUpdate(){
		if (!IsStopScores) {
			if (CurScores > 0) {
				//если счет больше нуля 
				if ((++timerPause) > stepPause) {
					//раз в 10 ударов уменьшаем счет
					timerPause = 0;
					CurScores --;
					showScores ();
				}
			}
		}
	}

	private void showScores(){
		string strScore = CurScores.ToString ();
		// Pads to at least three digits, e.g. 7 is shown as "007".
		while (strScore.Length < 3) {
			strScore = "0" + strScore;
		}
		textScores.text = strScore;

		//когда первый раз отображаем то включаем
		if (!picAndText.activeSelf) {
			picAndText.SetActive (true);
		}
	}

	void OnDestroy(){
		// Zeroing here means a save made after this object is gone cannot store a high score.
		CurScores = 0;
		Scores = null;
	}

	public static void SaveCurScores(int numLevel){
		//получаем текущий сохраненный рекорд за данный уровень
		int prefScores = GetScores (numLevel);

		// Only a new per-level best is saved and reported; the leaderboard gets the sum over all
		// levels, not this level's score.
		if (prefScores < CurScores) {
			//если текущий был больше сохраненного, то сохраняем новый ренкорд
			PlayerPrefs.SetInt (LEVEL_SCORES + numLevel, CurScores);

			if (Social.localUser.authenticated) {
				//если пользователь игрового центра авторизован то идем дальше

				//тут суммируем все очки 
				int CountScores = GetTotalScores ();
				Social.ReportScore (CountScores, ClassAchievements.HIGHSCORES_TIMER, onReportScore);
			}
		}
	}

	static void onReportScore(bool result){
		Debug.Log ("ClassScores onReportScore: " + result);
	}

	public static void StopScores(){
		IsStopScores = true;
	}

	public static void HideScores(){
		if (IsStartWas && Scores != null) {
			Scores.playAnimate ();
		}
	}
	
	public static void StartScores(){
		// The show animation plays only on the first start; later calls only let the countdown run
		// again.
		if (!IsStartWas && Scores != null) {
			Scores.playAnimate ();
		}

		IsStartWas = true;
		IsStopScores = false;
	}


	public static int GetScores(int numLevel){
		return PlayerPrefs.GetInt(LEVEL_SCORES + numLevel, 0);
	}

	public static int GetTotalScores(){
		int rez = 0;
		// Sums from level 0 through CountLevels inclusive; levels with no saved score count as 0.
		for (int i = 0; i <= ClassFlags.CountLevels; i++) {
			rez += GetScores (i);
		}
		return rez;
	}
}

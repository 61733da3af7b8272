/*
 * Plays the story music half a second after start. The first mouse press sets the static IsFinish
 * and, nine physics ticks later, creates the finish unless the next button was already pressed.
 */
using System.Collections;
using UnityEngine;

public class ClassStory : MonoBehaviour
{
	public AudioClip soundMus;

	public static bool IsFinish;

	private int n;

	private void Start()
	{
		Invoke("waitStart", 0.5f);
	}

	private void Update()
	{
		if (!IsFinish && Input.GetMouseButton(0))
		{
			IsFinish = true;
			StartCoroutine(waitABit());
		}
	}

	private IEnumerator waitABit()
	{
		while (++n < 10)
		{
			yield return new WaitForFixedUpdate();
		}
		if (!ClassButStoryNext.IsBtnPress)
		{
			print("ClassStory 1");
			print("ClassStory 2");
			ClassBasePartStory.CreateFinish();
			print("ClassStory 3");
		}
	}

	private void waitStart()
	{
		ClassMusic.PlayMusic(soundMus, 1f, isLooping: false);
	}

	private void OnDestroy()
	{
		// The static flag outlives this object, so it is cleared here; otherwise later presses
		// would be ignored.
		IsFinish = false;
	}
}

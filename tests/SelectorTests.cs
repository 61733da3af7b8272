using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SelectorTests {
	[Fact]
	public void FadeRemembersTheSceneLeftForTheShopsWayBack() {
		Engine.Reset();
		Make.BuildList();
		ClassFade.LoadLevelByInd(5, false);
		Engine.Step();
		Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);

		Time.timeScale = 0;
		ClassFade.LoadLevel("Shop", true);
		ClassFade.LoadLevel("Menu", true);
		Engine.Step(20);
		Assert.Equal("Shop", SceneManager.GetActiveScene().name);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(string.Empty, ClassFade.NameLastLevel);
		Assert.Equal(5, ClassFade.NumLastLevel);

		ClassFade.LoadLevel(ClassFade.NameLastLevel, true);
		Engine.Step(20);
		Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);

		ClassFade.LoadLevel("Menu", true);
		Engine.Step(20);
		ClassFade.LoadLevel("Shop", true);
		Engine.Step(20);
		ClassFade.LoadLevel(ClassFade.NameLastLevel, true);
		Engine.Step(20);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}
}

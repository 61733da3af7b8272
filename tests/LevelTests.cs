using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelTests {
	[Fact]
	public void NotificationsKeepDuplicatesAndPostToTheListenersOfThePostsStart() {
		Engine.Reset();
		GameObject sender = new GameObject("sender");
		var heard = new List<string>();
		NotificationCenter.Callback second = s => heard.Add("second");
		NotificationCenter.Callback first = null;
		first = s => {
			heard.Add("first");
			NotificationCenter.getI.removeCallback("TEST_NOTE", second);
			NotificationCenter.getI.addCallback("TEST_NOTE", second);
		};
		NotificationCenter.getI.addCallback("TEST_NOTE", first);
		NotificationCenter.getI.addCallback("TEST_NOTE", second);
		NotificationCenter.getI.addCallback("TEST_NOTE", second);
		NotificationCenter.getI.removeCallback("TEST_NOTE", second);
		NotificationCenter.getI.removeCallback("NO_SUCH_NOTE", second);

		NotificationCenter.getI.postNotification("TEST_NOTE", sender);
		Assert.Equal(new[] { "first", "second" }, heard);

		heard.Clear();
		NotificationCenter.getI.removeCallback("TEST_NOTE", first);
		NotificationCenter.getI.postNotification("TEST_NOTE", sender);
		Assert.Equal(new[] { "second" }, heard);
		NotificationCenter.getI.removeCallback("TEST_NOTE", second);
	}
}

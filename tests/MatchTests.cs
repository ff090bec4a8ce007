using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MatchTests {

	static MatchIcon[] Icons(string box) {
		return GameObject.Find(box).GetComponentsInChildren<MatchIcon>();
	}

	[Fact]
	public void PlaysALevelByDraggingEachIconOntoItsSilhouette() {
		Scenes.Start("match");
		Program.Act("tap newGame");
		Assert.Equal(3, Icons("questionsBox").Length);
		Assert.Equal(3, Icons("answersBox").Length);
		foreach (MatchIcon icon in Icons("questionsBox").ToList()) {
			Program.Act("drag " + icon.name + " " + icon.answerIcon.name);
		}
		Program.Act("wait 2");
		Assert.Equal(60, App.app.points.value);
		Assert.Equal(App.State.GameFxTransition, App.app.state);
		Program.Act("wait 12");
		Assert.Equal(1, App.app.sage.currentLevel);
		Assert.Equal(App.State.GameInProgress, App.app.state);
	}
}

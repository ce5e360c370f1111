using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SplashCountsUpAndOpensTheMenuAfterFiveSeconds()
	{
		Load("Splash");
		GameState splash = Find<GameState>();
		EngineHost.Run(2.5f);
		Assert.Equal("Loading 50 %", splash.loadingLabel.text);
		EngineHost.Run(2.6f);
		Assert.NotNull(Find<MainMenuController>());
		Assert.Null(Find<GameState>());
	}
}

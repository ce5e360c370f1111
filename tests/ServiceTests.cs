/*
 * Exercises the ads demo screen, JSON mapping of server requests and replies, the error screen's
 * callbacks, the main menu's scene change and the reset of match constants. Screens are built with
 * Scenes.Make under a scene name, frames are advanced with Frames(), and log output is checked
 * through the text MenuTests.Log returns while running an action.
 */
using System;
using System.Reflection;
using Tapdaq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ServiceTests : GameTest
{
	[Fact]
	public void AdsScreenLoadsAndShowsAdsRewardsAndOpensTheCrossPromotionLink()
	{
		TapdaqDemoGUI demo = Scenes.Make<TapdaqDemoGUI>("Ads");
		Frames();
		// The availability message must be logged while Init and LoadInterstitial run inside this
		// action, so the load reports readiness before the action returns.
		Assert.Contains("Demo: Ad Is Available. [Type: Interstitial", MenuTests.Log(() =>
		{
			demo.Init();
			demo.LoadInterstitial();
		}));
		demo.ShowInterstitial();
		// Showing uses up the loaded interstitial, so it is no longer ready afterwards.
		Assert.False(AdManager.IsReady("Interstitial"));
		demo.LoadRewardedVideo();
		demo.ShowRewardedVideo();
		// A single rewarded view gives the text "Reward:==1".
		Assert.Equal("Reward:==1", demo.rewardtxt.text);
		demo.RequestoverAll();
		demo.ShowOverAll();
		Assert.NotNull(demo.overallImg.sprite.texture);
		// Only the overall image gets a sprite; the category image is left empty.
		Assert.Null(demo.categoryImg.sprite);
		// The store link is built from the app's own identifier and is observed through the log
		// rather than a real browser.
		Assert.Contains("OpenURL market://details?id=" + Application.identifier, MenuTests.Log(demo.ClickOverAll));
	}

	[Fact]
	public void ServerRequestsCarryTheDeviceAndRepliesMapFromJson()
	{
		request login = RequestBuilder.GetLoginRequestObject();
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, login.call_params["imeiNumber"]);
		Assert.Equal("gw3d_login.aspx", login.call_params["PageName"]);
		// The app type must serialize as a bare number, not a quoted string.
		Assert.Contains("\"appType\":2600", JsonController.GetJSONFromObject(login));
		// isUpdateAvailable maps as the string "1", not as a boolean.
		AppInfo app = JsonController.GetValueFromJSON<AppInfo>("{\"appId\":7,\"marketURL\":\"m\",\"isUpdateAvailable\":\"1\",\"message\":\"new\"}");
		Assert.Equal((7, "m", "1", "new"), (app.appId, app.marketURL, app.isUpdateAvailable, app.message));
		InAppResponseBO bo = JsonController.GetValueFromJSON<InAppResponseBO>("{\"gangId\":5,\"status\":\"ok\",\"gold\":3,\"CashInHand\":1.5}");
		// gangId maps to a long and CashInHand to a double, hence 5L and 1.5.
		Assert.Equal((5L, "ok", 3, 1.5), (bo.gangId, bo.status, bo.gold, bo.CashInHand));
		FinalServerResponse reply = JsonController.GetValueFromJSON<FinalServerResponse>("{\"ServerResponse\":{\"Response\":{\"k\":\"v\"}}}");
		Assert.Equal("v", reply.ServerResponse.Response["k"]);
		ResponseStatus status = JsonController.GetValueFromJSON<ResponseStatus>("{\"status\":\"ok\",\"info\":{\"1\":\"a\"}}");
		// The JSON key "1" is read back as integer key 1 of info.
		Assert.Equal(("ok", "a"), (status.status, status.info[1]));
		Assert.Equal(9L, JsonController.GetValueFromJSON<Purchase>("{\"orderId\":\"o\",\"purchaseTime\":9}").purchaseTime);
		PlayerInfo player = new PlayerInfo("P1", 1, 2, 3, 4, 5, CharacterInfo.SpecialAbility.RAGE);
		player.killPlayersIDs.Add("P2");
		// Round trip through serialization, checking position, id, ability and the kill list
		// survive.
		PlayerInfo back = JsonController.GetValueFromJSON<PlayerInfo>(JsonController.GetJSONFromObject(player));
		Assert.Equal(("P1", 3f, 4, CharacterInfo.SpecialAbility.RAGE), (back.playerName, back.z_position, back.photonID, back.SpecialAbility));
		Assert.Equal(new[] { "P2" }, back.killPlayersIDs);
	}

	/// <summary>
	/// ErrorRetryPressed is non-public, so the test reaches it through reflection.
	/// </summary>
	static void Retry(ErrorScreenHandler error)
	{
		typeof(ErrorScreenHandler).GetMethod("ErrorRetryPressed", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(error, null);
	}

	[Fact]
	public void ErrorScreenShowsTheMessageAndRetryRunsOnceThenClears()
	{
		ErrorScreenHandler error = Scenes.Make<ErrorScreenHandler>("Error");
		int retries = 0, cancels = 0;
		error.ShowErrorScreen("No connection", () => retries++, () => cancels++);
		Assert.Equal("No connection", error.GetComponentInChildren<TextMesh>().text);
		Retry(error);
		// The second retry and the later cancel have no effect, so the first retry clears both
		// callbacks.
		Retry(error);
		error.CancelButtonPressed();
		Assert.Equal((1, 0), (retries, cancels));
	}

	[Fact]
	public void ErrorScreenTwoArgumentShowKeepsTheEarlierCancel()
	{
		ErrorScreenHandler error = Scenes.Make<ErrorScreenHandler>("Error");
		int retries = 0, cancels = 0;
		error.ShowErrorScreen("First", () => { }, () => cancels++);
		// The two-argument overload replaces text and retry but keeps the cancel from the earlier
		// call; the second cancel press does nothing.
		error.ShowErrorScreen("Second", () => retries++);
		Assert.Equal("Second", error.GetComponentInChildren<TextMesh>().text);
		error.CancelButtonPressed();
		error.CancelButtonPressed();
		Assert.Equal((0, 1), (retries, cancels));
	}

	[Fact]
	public void MainmenusStartOpensThePhotonScene()
	{
		// Registers an empty Photon scene so the menu's load has a target.
		EngineHost.RegisterScene("Photon", () => { });
		Mainmenus menu = Scenes.Make<Mainmenus>("Mainmenus");
		Frames();
		menu.onStart();
		// The scene switch is not immediate; it appears only after more frames, and the menu
		// object is gone by then.
		Assert.Equal("", SceneManager.GetActiveScene().name);
		Frames();
		Assert.Equal("Photon", SceneManager.GetActiveScene().name);
		Assert.Null(Find<Mainmenus>());
	}

	[Fact]
	public void ResetConstantsResetsTheMatchButKeepsKillsAndLevel()
	{
		GameConstants.gunTaken = GameConstants.shouldStartStormEye = GameConstants.weaponSpawned = true;
		GameConstants.botsInstantiated = GameConstants.isRoomJoined = true;
		GameConstants.sandBoxMode = false;
		GameConstants.aliveCount = 4;
		GameConstants.gameStartResetTime = 30;
		GameConstants.gameStartTime = 2;
		GameConstants.playerKillCount = 3;
		GameConstants.selectedLevel = 6;
		GameConstants.resetConstants();
		Assert.False(GameConstants.gunTaken || GameConstants.shouldStartStormEye || GameConstants.weaponSpawned || GameConstants.botsInstantiated || GameConstants.isRoomJoined);
		Assert.True(GameConstants.sandBoxMode);
		// gameStartTime takes the reset value 30, while kills 3 and level 6 are kept.
		Assert.Equal((0, 30, 3, 6), (GameConstants.aliveCount, GameConstants.gameStartTime, GameConstants.playerKillCount, GameConstants.selectedLevel));
	}
}

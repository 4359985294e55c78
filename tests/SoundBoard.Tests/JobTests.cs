/*
 * Drives the app end to end through App's helpers. Each test launches the Player in a data folder,
 * sends it clicks, messages, key presses and waits as text commands, and then reads the scene back
 * by object path. Tests that restart hand the folder from the first Launch to the next one, so
 * saved money, the meme list and loaded sounds carry over. App.Find sees only active objects, so
 * it tells what is on screen, while App.Get and App.Text also reach hidden ones. Stopping the
 * content server, or rewriting its list file, is how the tests take the network away.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>One test a job of the app (and the rules they rest on), through the Player's scene.</summary>
public class JobTests
{
	/// <summary>
	/// The start of the error window's text, which both error tests match with StartsWith.
	/// </summary>
	const string Loading = "Загрузка не удалась";

	/// <summary>
	/// Picks Troll, taps the load button and then gives the download one second, so the caller can
	/// expect row 0 of MainGrid to be there.
	/// </summary>
	static void LoadTroll() => App.Do("click Troll", "click LoadThisMemButton", "wait 1");

	[Fact]
	public void Start_LoadsEachMemeOfTheServersListIntoTheMenu()
	{
		App.Launch();
		Assert.Equal(new[] { "Troll", "Cat", "Doge" }, App.Memes());
		Assert.Null(App.Find("LoadingWindow"));
		// The window is hidden, so its label is read with Text, which goes through Get, because
		// Find would give null.
		Assert.Equal("100%", App.Text("LoadingWindow/ProgressLabel"));
		Assert.Equal("300", App.Text("TopBar/MoneyLabel"));
	}

	[Fact]
	public void StartOffline_OrAnsweredWithAPageThatIsNotTheList_UsesTheSavedListAndTheCachedBundles()
	{
		var data = App.Launch();
		LoadTroll();
		App.Launch(data, online: false);
		Assert.Equal(new[] { "Troll", "Cat", "Doge" }, App.Memes());
		// Row 0 appears even offline, so Troll's sounds come from what the first launch stored in
		// the data folder.
		Assert.NotNull(App.Find("MainGrid/0/LolTexture"));
		Assert.Null(App.Find("ErrorWindow"));

		var list = Path.Combine(AppContext.BaseDirectory, "www", "content", "list.txt");
		var json = File.ReadAllText(list);
		// The server now answers with an HTML page instead of JSON, and the finally block puts the
		// list back for the tests that follow.
		File.WriteAllText(list, "<html>Sign in to the network</html>");
		try { App.Launch(data); }
		finally { File.WriteAllText(list, json); }
		Assert.Equal(new[] { "Troll", "Cat", "Doge" }, App.Memes());
		Assert.Null(App.Find("LoadingWindow"));
		// The saved memes.json still holds the real list, so the page was not written over it.
		Assert.Equal(json, File.ReadAllText(Path.Combine(data, "memes.json")));
	}

	[Fact]
	public void ABundleThatFailsToDownload_ShowsTheErrorWindow()
	{
		// Launch is not used here because it waits a second while online. The server is stopped
		// right after Player.Start, so the requests the app makes during the next wait fail.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		App.Online(true);
		Player.Start();
		App.Online(false);
		App.Do("wait 1");
		Assert.StartsWith(Loading, App.Text("ErrorWindow"));
		Assert.Null(App.Find("LoadingWindow"));
	}

	[Fact]
	public void NoSavedListOffline_ShowsTheErrorWindow_WhichClosesAndReloads()
	{
		App.Launch(online: false);
		Assert.StartsWith(Loading, App.Text("ErrorWindow"));
		Assert.Empty(App.Memes());
		App.Do("send OnClickCloseErrorWindowButton");
		Assert.Null(App.Find("ErrorWindow"));
		// The root is kept so that the test can check the reload builds a new scene rather than
		// reusing this one.
		var scene = Engine.roots[0];
		App.Online(true);
		App.Do("send OnClicReloadButton", "wait 1");
		Assert.NotSame(scene, Engine.roots[0]);
		Assert.Equal(3, App.Memes().Length);
	}

	[Fact]
	public void PickAMeme_ShowsOpenOrLoad_OrMovesToItsSounds()
	{
		App.Launch();
		App.Do("click Cat");
		Assert.NotNull(App.Find("OpenThisMemButton"));
		Assert.Null(App.Find("MoneyLabel"));
		App.Do("click Troll");
		Assert.NotNull(App.Find("LoadThisMemButton"));
		Assert.Null(App.Find("OpenThisMemButton"));
		LoadTroll();
		App.Do("click Troll");
		// -720 is where MainContainer sits on the sounds screen, the same x that
		// OnClickRightButton gives in the screens test.
		Assert.Equal(-720f, App.Find("MainContainer").transform.localPosition.x, 2);
	}

	[Fact]
	public void OpenAMeme_TakesItsCost_AndBothStayAfterARestart()
	{
		var data = App.Launch();
		App.Do("click Cat", "click OpenThisMemButton");
		// Cat costs 100 of the starting 300 here.
		Assert.Equal("200", App.Text("TopBar/MoneyLabel"));
		Assert.NotNull(App.Find("Cat/MemeTexture"));
		Assert.Null(App.Find("Cat/UnknownTexture"));
		App.Launch(data);
		Assert.Equal("200", App.Text("TopBar/MoneyLabel"));
		Assert.NotNull(App.Find("Cat/MemeTexture"));
	}

	[Fact]
	public void OpenAMemeWithTooLittleMoney_ExplainsInAWindow_ThatOkCloses()
	{
		App.Launch();
		App.Do("click Doge", "click OpenThisMemButton");
		// Doge costs more than 300, so the money stays as it was and the meme stays locked.
		Assert.Contains("лавэ", App.Text("NoMoneyWindow"));
		Assert.Equal("300", App.Text("TopBar/MoneyLabel"));
		Assert.NotNull(App.Find("Doge/UnknownTexture"));
		App.Do("send OnClickOkButton");
		Assert.Null(App.Find("NoMoneyWindow"));
	}

	[Fact]
	public void LoadSounds_AddsARowAndAStar_AndAgainAtTheNextStart()
	{
		var data = App.Launch();
		LoadTroll();
		Assert.NotNull(App.Find("MainGrid/0/LolTexture"));
		Assert.Equal("staricon", App.Find("Troll/StarButton").GetComponent<UISprite>().spriteName);
		Assert.Null(App.Find("Troll/Shadow"));
		Assert.Null(App.Find("YouDontLoadAnyMemLabel"));
		App.Launch(data);
		Assert.NotNull(App.Find("MainGrid/0/LolTexture"));
		Assert.NotNull(App.Find("Troll/StarButton"));
	}

	[Fact]
	public void OpenASoundList_ShowsItsSounds_AndMovesTheRowsBelowByItsLength()
	{
		App.Launch();
		LoadTroll();
		App.Do("click Cat", "click OpenThisMemButton", "click Cat", "click LoadThisMemButton", "wait 2");
		// Row 1 belongs to Cat. Its y is taken before Troll's list opens, so the shift can be
		// measured.
		var below = App.Y("MainGrid/1");
		App.Do("click 0");
		Assert.NotNull(App.Find("TrollLaugh"));
		// Three sounds, each with three children.
		Assert.Equal(below - 12 * 14f, App.Y("MainGrid/1"), 2);
		App.Do("click 0");
		Assert.Null(App.Find("TrollLaugh"));
		Assert.Equal(below, App.Y("MainGrid/1"), 2);
	}

	[Fact]
	public void ARowLoadedWhileAListIsOpen_LinesUpAfterTheList()
	{
		var data = App.Launch();
		LoadTroll();
		App.Do("click Cat", "click OpenThisMemButton", "click Cat", "click LoadThisMemButton", "wait 1");
		// The app restarts in the same folder without Launch's one-second wait. Stepping in 0.02 s
		// frames until row 0 exists lets the list open while row 1 may still be loading.
		Player.Start();
		while (App.Find("MainGrid/0") == null)
			Engine.Step(0.02f);
		App.Do("click 0", "wait 2");
		// Row 1 must sit 87.87 below row 0 plus the open list's 12 × 14 = 168, so 255.87 below it
		// in all.
		Assert.Equal(App.Y("MainGrid/0") - 87.87f - 12 * 14f, App.Y("MainGrid/1"), 2);
	}

	[Fact]
	public void PlayASound_StopsTheOneBefore_AndASecondTapStopsIt()
	{
		App.Launch();
		LoadTroll();
		App.Do("click 0", "click TrollLaugh");
		var laugh = App.Find("TrollLaugh").GetComponent<AudioSource>();
		var problem = App.Find("TrollProblem").GetComponent<AudioSource>();
		Assert.True(laugh.isPlaying);
		App.Do("click TrollProblem");
		Assert.False(laugh.isPlaying);
		Assert.True(problem.isPlaying);
		App.Do("click TrollProblem");
		Assert.False(problem.isPlaying);
		// After four seconds the second tap plays the laugh again rather than stopping it.
		App.Do("click TrollLaugh", "wait 4", "click TrollLaugh");
		Assert.True(laugh.isPlaying);
	}

	[Fact]
	public void StarAMeme_TogglesItsStar_AndWhetherItsSoundsLoadAtTheNextStart()
	{
		var data = App.Launch();
		LoadTroll();
		App.Do("click Troll/StarButton");
		Assert.Equal("stariconGrey", App.Find("Troll/StarButton").GetComponent<UISprite>().spriteName);
		App.Launch(data);
		// Once starred off, Troll gets no row at the next start, but its grey star stays saved.
		Assert.Null(App.Find("MainGrid/0"));
		Assert.Equal("stariconGrey", App.Find("Troll/StarButton").GetComponent<UISprite>().spriteName);
		App.Do("click Troll/StarButton");
		Assert.Equal("staricon", App.Find("Troll/StarButton").GetComponent<UISprite>().spriteName);
		App.Launch(data);
		Assert.NotNull(App.Find("MainGrid/0"));
	}

	[Fact]
	public void TheButtonsAndTheBackKey_MoveBetweenTheScreens_AndTheBackKeyQuitsFromTheMenu()
	{
		App.Launch();
		var container = App.Find("MainContainer").transform;
		App.Do("send OnClickRightButton");
		Assert.Equal(-720f, container.localPosition.x, 2);
		App.Do("send OnClickLeftButton");
		Assert.Equal(0f, container.localPosition.x, 2);
		// The back key on the sounds screen returns to the menu and does not quit. Only a second
		// press, made from the menu, sets quitted.
		App.Do("send OnClickRightButton", "key escape");
		Assert.Equal(0f, container.localPosition.x, 2);
		Assert.False(Engine.quitted);
		App.Do("key escape");
		Assert.True(Engine.quitted);
	}

	[Fact]
	public void MoneyForTime_Adds083Every10Seconds_AndKeepsTheDaysTotal()
	{
		var data = App.Launch();
		App.Do("wait 10");
		// Ten seconds add 0.83, so 300 becomes 300.83.
		Assert.Equal("300.83", App.Text("TopBar/MoneyLabel"));
		App.Launch(data);
		Assert.Equal("300.83", App.Text("TopBar/MoneyLabel"));
		// The saved value is the day's total, a colon, then the day of the year, for example
		// "0.83:" followed by today's number.
		Assert.Equal("0.83:" + DateTime.Now.DayOfYear, PlayerPrefs.GetString("AddMoney"));
	}

	[Theory]
	[InlineData("49.5", 0, "50.33")] // the same day goes on from its total
	[InlineData("50.2", 0, "50.2")] // the day's 50 are reached
	[InlineData("49.5", -1, "0.83")] // a new day
	[InlineData("49.5", 1, "0.83")] // a day later in the year: a new year
	public void MoneyForTime_CountsTheDaysTotalUpTo50(string savedTotal, int savedDayFromToday, string total)
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		// The day is stored as today's day of year plus the offset. The same folder is then given
		// to Launch, so the start reads this value instead of a new one.
		PlayerPrefs.SetString("AddMoney", savedTotal + ":" + (DateTime.Now.DayOfYear + savedDayFromToday));
		App.Launch(Application.persistentDataPath);
		App.Do("wait 10");
		// Case by case: 49.5 is under 50, so it grows to 50.33. 50.2 is already at 50, so it
		// stays. Both the earlier and the later day start again from 0.83.
		Assert.Equal(total + ":" + DateTime.Now.DayOfYear, PlayerPrefs.GetString("AddMoney"));
	}

	[Fact]
	public void AFinishedVideo_Gives25_AndHidesTheButton()
	{
		App.Launch();
		Assert.NotNull(App.Find("VideoButton"));
		App.Do("send OnClickGetMoneyForVideo");
		// A finished video adds 25, so 300 becomes 325. The button comes back within ten seconds.
		Assert.Equal("325", App.Text("TopBar/MoneyLabel"));
		Assert.Null(App.Find("VideoButton"));
		App.Do("wait 10");
		Assert.NotNull(App.Find("VideoButton"));
	}

	[Theory]
	[InlineData(ShowResult.Skipped, "Досмотрите видео")]
	[InlineData(ShowResult.Failed, "поломалось")]
	public void AVideoNotFinished_ShowsWhy_InAWindowThatOkCloses(ShowResult result, string message)
	{
		App.Launch();
		Advertisement.viewerResult = result;
		// The result is put back to Finished in finally, so a failing assert cannot leave the next
		// test with a skipped video.
		try { App.Do("send OnClickGetMoneyForVideo"); }
		finally { Advertisement.viewerResult = ShowResult.Finished; }
		Assert.Contains(message, App.Text("InfoWindow"));
		Assert.Equal("300", App.Text("TopBar/MoneyLabel"));
		App.Do("send OnClickOkButton");
		Assert.Null(App.Find("InfoWindow"));
	}

	[Fact]
	public void RateUs_OpensTheDialog_LaterClosesIt_OkOpensTheStorePage()
	{
		App.Launch();
		App.Do("send OnClickLikeButton");
		Assert.NotNull(App.Find("RateUsDialog"));
		App.Do("send OnClickLaterButton");
		Assert.Null(App.Find("RateUsDialog"));
		App.Do("send OnClickLikeButton");
		var output = App.Output("send OnClickOkInRateDialogButton");
		Assert.Null(App.Find("RateUsDialog"));
		Assert.Contains("Open url: https://play.google.com/store/apps/details?id=com.tellavex.MemesSoundBoard2", output);
	}

	[Fact]
	public void Share_HandsTheTextAndTheLinkToTheShareSheet()
	{
		App.Launch();
		var output = App.Output("send OnClickShareButton");
		Assert.Contains("Share: Коллекция звуков интернет мемов", output);
		Assert.Contains("http://soundboard-share.example/index.html", output);
	}

	[Fact]
	public void ASoundsChildren_ButItsSprite_ShowOnlyWithinTheVisibleBand()
	{
		App.Launch();
		LoadTroll();
		App.Do("click 0");
		var grid = App.Find("MainGrid").transform;
		Assert.NotNull(App.Find("TrollLaugh/Label"));
		foreach (var y in new[] { 5000f, -5000f })
		{
			// A shift of 5000 either way moves the sounds outside the band. The 0.1 s wait lets
			// the app react before the check, and the grid is reset before the other direction.
			grid.localPosition = new Vector3(0, y, 0);
			App.Do("wait 0.1");
			Assert.Null(App.Find("TrollLaugh/Label"));
			Assert.NotNull(App.Find("TrollLaugh/Sprite"));
			grid.localPosition = new Vector3();
			App.Do("wait 0.1");
			Assert.NotNull(App.Find("TrollLaugh/Label"));
		}
	}

	[Fact]
	public void TheViewportCamera_FollowsItsFrame_AndIsOffWhileTheFrameIsHidden()
	{
		App.Launch();
		var camera = App.Get("Viewport Camera").GetComponent<Camera>();
		App.Do("send OnClickRightButton");
		// The frame's corners are 20 and 700 px across, 1140 and 140 px up a 720 x 1280 screen.
		Assert.Equal(new Rect(20f / 720, 140f / 1280, 680f / 720, 1000f / 1280), camera.rect);
		// The size equals the rect's height fraction, 1000 / 1280 = 0.78125, which is checked to
		// four places.
		Assert.Equal(1000f / 1280, camera.orthographicSize, 4);
		Assert.True(camera.enabled);
		// Hiding the panel that holds the frame must switch the camera off within the next 0.1 s.
		App.Get("MainContainer/SoundsScreen/SoundsPanel").SetActive(false);
		App.Do("wait 0.1");
		Assert.False(camera.enabled);
	}
}

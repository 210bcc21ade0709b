// The rest of the menus and the template's managers, run from the start as a player would.
using System.IO;
using System.Linq;
using Xunit;

public class MenuTests
{
	private static string saved(Game game)
	{
		return File.ReadAllText(Path.Combine(game.folder, "SaveGame.json"));
	}

	[Fact]
	public void ACrashAllowanceIsBoughtOnlyWithEnoughMoney()
	{
		var game = new Game();
		var (output, errors) = game.End("click BtnBuyCrashAllowance", "inspect GameDataManager GameData");
		Assert.Contains("Not enough money!", errors);
		Assert.Contains("totalMoney = 0\n", output);
		Assert.Contains("playerCrashAllowance = 2\n", output);

		File.WriteAllText(Path.Combine(game.folder, "SaveGame.json"), saved(game).Replace("\"KeyTotalMoney\": 0", "\"KeyTotalMoney\": 500000"));
		var next = new Game(game.folder);
		next.Ask("click BtnBuyCrashAllowance");
		Assert.Contains("\"KeyTotalMoney\": 100000", saved(next));
		Assert.Contains("\"KeyPlayerCrashAllowance\": 3", saved(next));
		Assert.Equal("500000", next.Value("GameDataManager", "GameData", "CRASH_ALLOWANCE_COST"));
		next.End();
	}

	[Fact]
	public void RateOpensTheGamesStorePage()
	{
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.tractor", Game.Run("click BtnRate").errors);
	}

	[Fact]
	public void TryTheNewGameIsOfferedOnAndroidOnly()
	{
		var (output, errors) = Game.Run("show", "click BtnTryNewGame");
		Assert.Contains("BtnTryNewGame is not active", output);
		Assert.DoesNotContain("OpenURL", errors);

		(output, errors) = new Game(null, "UNITY_PLATFORM=Android").End("show", "click BtnTryNewGame");
		Assert.Contains("BtnTryNewGame\n", output);
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.newgame", errors);
	}

	[Fact]
	public void ScreenshotsAreNumberedOnAcrossRuns()
	{
		var game = new Game();
		game.End("key r", "key r");
		new Game(game.folder).End("key r");
		string[] shots = Directory.GetFiles(Path.Combine(game.folder, "ScreenShots")).Select(Path.GetFileName).OrderBy(f => f).ToArray();
		Assert.Equal(new[] { "Screenshot_01.png", "Screenshot_02.png", "Screenshot_03.png" }, shots);
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(Path.Combine(game.folder, "ScreenShots", shots[0])).Take(4));
	}

	[Fact]
	public void APopUpScalesInAndOutBehindTheBackgroundCollider()
	{
		var game = new Game();
		game.Ask("call ScreenPopUpManager ScreenPopUpManager showPopUp SETTINGS");
		Assert.Equal("True", game.Value("PopUpBackground", "Collider", "enabled"));
		Assert.Equal("SETTINGS", game.Value("ScreenPopUpManager", "ScreenPopUpManager", "currentPopUp"));
		Assert.Contains("PopUp_SETTINGS", game.Ask("show"));

		game.Ask("call ScreenPopUpManager ScreenPopUpManager closePopUp SETTINGS", "wait 0.5");
		Assert.Equal("True", game.Value("PopUp_SETTINGS", "Transform", "activeSelf"));
		Assert.InRange(Game.Number(game.Value("PopUp_SETTINGS", "Transform", "localScale")), 0.3f, 0.7f);
		game.Ask("wait 0.6");
		Assert.Equal("(0, 0, 0)", game.Value("PopUp_SETTINGS", "Transform", "localScale"));
		Assert.Equal("False", game.Value("PopUp_SETTINGS", "Transform", "activeSelf"));
		Assert.Equal("NONE", game.Value("ScreenPopUpManager", "ScreenPopUpManager", "currentPopUp"));
		Assert.Equal("False", game.Value("PopUpBackground", "Collider", "enabled"));

		game.Ask("call ScreenPopUpManager ScreenPopUpManager showPopUp SETTINGS", "wait 1.1");
		Assert.Equal("(1, 1, 1)", game.Value("PopUp_SETTINGS", "Transform", "localScale"));
		Assert.Contains("Cannot found pop up: HOME", game.End("call ScreenPopUpManager ScreenPopUpManager showPopUp HOME").errors);
	}

	[Fact]
	public void ControllerSettingsAreSavedAndLoadedAtTheNextStart()
	{
		var game = new Game();
		var (_, errors) = game.End("call ControllerSettings ControllerSettings setControllerSize01 0.8");
		Assert.Contains("ControllerSettings: Size 01 changed: 0.8", errors);
		Assert.Contains("ControllerSettings: Target event is null!", errors);
		Assert.Contains("\"KeyControllerSize02\": 0.5", saved(game));

		var (output, _) = new Game(game.folder).End("inspect ControllerSettings ControllerSettings");
		Assert.Contains("controllerSize01 = 0.8\ncontrollerSize02 = 0.5\ncontrollerTransparency01 = 1", output);
	}

	[Fact]
	public void RoadPiecesAreSpawnedAheadOfTheDrivingPlayerAndDespawnedBehind()
	{
		var game = new Game();
		game.Ask("click BtnStartFree", "press BtnGas", "wait 15");
		float x = Game.Number(game.Value("Player", "Transform", "position"));
		int counter = int.Parse(game.Value("RoadManager", "RoadManager", "roadCounter"));
		Assert.Equal((int)(x + 150) / 100 + 1, counter);
		Assert.Equal(new[] { "RoadPrefab(Clone)" }, game.Value("RoadManager", "RoadManager", "activeRoads").Trim('[', ']').Split(", ").Distinct());
		Assert.InRange(game.Value("RoadManager", "RoadManager", "activeRoads").Split(',').Length, 2, 3);

		game.Ask("call RoadManager RoadManager stopAndResetManager");
		Assert.Equal("1", game.Value("RoadManager", "RoadManager", "roadCounter"));
		Assert.Equal("[RoadPrefab(Clone)]", game.Value("RoadManager", "RoadManager", "activeRoads"));
		game.End();
	}

	[Fact]
	public void DropItemsAreLaunchedFromEachActivePivotOverNinetyNine()
	{
		var game = new Game();
		game.Ask(Enumerable.Repeat("call DropItemManager DropItemManager increaseDifficulty", 7).ToArray());
		Assert.Equal("8", game.Value("DropItemManager", "DropItemManager", "difficultyLevel"));
		Assert.Equal("1", game.Value("DropItemManager", "DropItemManager", "maxTime"));
		Assert.Equal("False", game.Value("Pivot3", "Transform", "activeSelf"));

		game.Ask("click BtnStartFree", "press BtnGas", "wait 6");
		Assert.Equal(new[] { "no object named DropItem1(Clone)" }, game.Ask("inspect DropItem1(Clone) Transform"));
		game.Ask("wait 9", "release BtnGas", "press BtnBreak", "wait 5");
		Assert.Equal("True", game.Value("Pivot3", "Transform", "activeSelf"));
		Assert.Equal("False", game.Value("DropItem1(Clone)", "Transform", "activeSelf"));
		Assert.True(Game.Number(game.Value("DropItem1(Clone)", "Transform", "position")) < Game.Number(game.Value("Player", "Transform", "position")) - 10);
		game.Ask("call DropItemManager DropItemManager stopAndResetManager");
		Assert.Equal("False", game.Value("Pivot3", "Transform", "activeSelf"));
		game.End();
	}

	[Fact]
	public void TheChaserSpeedsUpToItsStagesMaximumAndFailsPastItsDistance()
	{
		var game = new Game();
		game.Ask("call StageManager StageManager nextStage", "click BtnStartFree", "wait 6");
		Assert.Equal("36", game.Value("FollowManager", "FollowManager", "speed"));
		Assert.Equal("False", game.Value("FollowManager", "FollowManager", "isChaseFailed"));
		game.Ask("wait 10");
		Assert.Equal("True", game.Value("FollowManager", "FollowManager", "isChaseFailed"));
		Assert.True(Game.Number(game.Value("FollowManager", "FollowManager", "distanceToPlayer")) > 200);

		game.Ask(Enumerable.Repeat("call StageManager StageManager nextStage", 6).ToArray());
		var (output, _) = game.End("inspect FollowManager FollowManager");
		Assert.Contains("speedMax = 52\ndistanceToFail = 216", output);
	}

	[Fact]
	public void APassengerAppearsAtAnotherBusStopEachPickUp()
	{
		var game = new Game();
		game.Ask("active BusStopManager on", "call BusStopManager BusStopManager startManager");
		string stop = game.Value("BusStopManager", "BusStopManager", "lastBusStopPassangerCollected");
		Assert.Equal(100 * int.Parse(stop.Substring(7)), Game.Number(game.Value("Passanger", "Transform", "position")));
		Assert.Equal("39", game.Value("TimeManager", "TimeManager", "countDown"));
		Assert.NotEqual("(0, 0, 0)", game.Value("GpsManager", "Transform", "rotation"));

		game.Ask("touch Player Passanger");
		string next = game.Value("BusStopManager", "BusStopManager", "lastBusStopPassangerCollected");
		Assert.NotEqual(stop, next);
		Assert.Equal(100 * int.Parse(next.Substring(7)), Game.Number(game.Value("Passanger", "Transform", "position")));
		Assert.Equal("True", game.Value("Passanger", "Transform", "activeSelf"));
		game.End();
	}

	[Fact]
	public void TheCargoDetectorNotesADropAndTheCargoManagerPutsTheCargoBack()
	{
		var game = new Game();
		game.Ask("click BtnStartFree", "wait 0.1");
		Assert.Equal("2", game.Value("Player", "CargoDetector", "cargoCountCurrent"));
		game.Ask("move Player 100 0 0", "wait 0.1");
		Assert.Equal("True", game.Value("Player", "CargoDetector", "isCargoDropped"));
		Assert.Equal("0", game.Value("Player", "CargoDetector", "cargoCountCurrent"));

		game.Ask("call CargoManager CargoManager setCargoMode true");
		Assert.Equal("False", game.Value("Cargo1", "Transform", "activeSelf"));
		game.Ask("call CargoManager CargoManager setCargoMode false");
		Assert.Equal("True", game.Value("Cargo1", "Transform", "activeSelf"));
		game.Ask("move Cargo1 5 5 5", "call CargoManager CargoManager resetCargoObjects");
		Assert.Equal("(0, 1, 1)", game.Value("Cargo1", "Transform", "position"));
		Assert.Contains("Player: Target event is null!", game.End().errors);
	}

	[Fact]
	public void TheWindmillTurnsWithGameTime()
	{
		var (output, _) = Game.Run("wait 1", "inspect Windmill Transform", "click BtnStartFree", "wait 1.5", "inspect Windmill Transform");
		Assert.Contains("rotation = (0, 0, 0)", output);
		Assert.Contains("rotation = (0, 151.67, 0)", output);
	}

	[Fact]
	public void OnAnIpadTheGamePlayScreenIsScaledDown()
	{
		var game = new Game(null, "UNITY_IPHONE_GENERATION=iPad3Gen");
		game.Ask("click BtnStartFree", "wait 0.5");
		Assert.Equal("(0.65, 0.65, 0.65)", game.Value("UI_GamePlay", "Transform", "localScale"));
		Assert.Contains("isDeviceIpad = True", game.End("call ControllerSettings ControllerSettings isDeviceIpad").output);

		var (output, _) = Game.Run("click BtnStartFree", "wait 0.5", "inspect UI_GamePlay Transform", "call ControllerSettings ControllerSettings isDeviceIpad");
		Assert.Contains("localScale = (1, 1, 1)", output);
		Assert.Contains("isDeviceIpad = False", output);
	}
}

// The start, the two game modes, pause and home, run from the start as a player would.
using Xunit;

public class StartTests
{
	[Fact]
	public void TheGameStartsOnTheHomeMenuWithDefaultsSaved()
	{
		var game = new Game();
		// End runs its commands, ends the game and returns output and log; before any click the
		// home menu shows, the state is HOME with time scale 0, and defaults are already saved.
		var (output, errors) = game.End("show", "inspect GameStateManager GameStateManager");

		Assert.StartsWith("UI_Home\n", output);
		Assert.Contains("lblBestItemsCollected: BEST: 0", output);
		Assert.DoesNotContain("UI_GamePlay", output);
		Assert.Contains("currentGameState = HOME", output);
		Assert.Contains("Game State: HOME - Time Scale: 0", errors);
		Assert.Contains("\"KeyBestFieldCleared\": 0", System.IO.File.ReadAllText(game.folder + "/SaveGame.json"));
	}

	[Fact]
	public void FreeRideCountsTheClockUpWithNoFieldAndNoArrow()
	{
		// Three seconds of free ride; no line may read activeSelf = True, so the Arrow and Weed1_1
		// are both inactive.
		var (output, _) = Game.Run("click BtnStartFree", "wait 3", "show", "inspect Arrow Transform",
			"inspect GameEndManager GameEndManager", "inspect GameStateManager GameStateManager", "inspect Weed1_1 Transform");

		Assert.Contains("UI_GamePlay\n", output);
		Assert.Contains("lblTime: 00:03", output);
		// No field is chosen, so the weed count is 0/0 and the field count +0.
		Assert.Contains("lblWeeds: 0/0", output);
		Assert.Contains("lblFields: +0", output);
		Assert.Contains("gameMode = FREE_MODE", output);
		Assert.Contains("currentGameState = RUNNING", output);
		Assert.DoesNotContain("activeSelf = True", output);
	}

	[Fact]
	public void FieldClearingCountsTwoMinutesDownTowardARandomField()
	{
		var game = new Game();
		game.Ask("click BtnStartLevel", "wait 1");
		string field = game.Value("ArableFieldManager", "ArableFieldManager", "currentField");
		// The current field's name becomes its weeds' prefix, so "Field2" gives "Weed2_3"; that
		// weed is active, the arrow shows and the GPS has turned from zero.
		Assert.Equal("True", game.Value(field.Replace("Field", "Weed") + "_3", "Transform", "activeSelf"));
		Assert.Equal("True", game.Value("Arrow", "Transform", "activeSelf"));
		Assert.NotEqual("(0, 0, 0)", game.Value("GpsManager", "Transform", "rotation"));
		var (output, _) = game.End("show", "inspect GameStateManager GameStateManager", "inspect GameEndManager GameEndManager");

		// One second into the two-minute countdown the clock reads 01:59.
		Assert.Contains("lblTime: 01:59", output);
		Assert.Contains("lblWeeds: 0/3", output);
		Assert.Contains("currentGameState = RUNNING", output);
		Assert.Contains("gameMode = LEVEL_MODE", output);
	}

	[Fact]
	public void PauseStopsTheClockAndShowsTotalsUntilResumed()
	{
		var game = new Game();
		game.Ask("click BtnStartFree", "wait 2");
		// Pausing two seconds in and waiting five more leaves the timer just over 2, so the clock
		// stands still while paused.
		var paused = game.Ask("click BtnPause", "wait 5", "show", "inspect TimeManager TimeManager", "inspect GameStateManager GameStateManager");
		var resumed = game.Ask("click BtnResume", "show", "inspect GameStateManager GameStateManager");

		// The first eight lines are the pause screen with its totals and buttons; the inspect
		// lines follow.
		Assert.Equal(new[] { "UI_Pause", "lblTotalMoney: 0", "lblTotalScore: 0", "lblTotalDistance: 0.0 km", "lblBestSpeed: 0 kph",
			"lblBestDistane: 0.0 km", "BtnResume", "BtnHome" }, paused.GetRange(0, 8));
		Assert.Contains("timer = 2.0166", string.Join("\n", paused));
		Assert.Contains("currentGameState = PAUSED", paused);
		Assert.Contains("UI_GamePlay", resumed);
		// After resuming the clock still shows two seconds.
		Assert.Contains("lblTime: 00:02", resumed);
		Assert.Contains("currentGameState = RUNNING", resumed);
		game.End();
	}

	[Fact]
	public void HomeEndsTheGameAndResetsTheManagers()
	{
		// Home from pause ends the game by user: the home menu shows, the player is back at the
		// origin and the timer at 0.
		var (output, errors) = Game.Run("click BtnStartFree", "press BtnGas", "wait 2", "click BtnPause", "click BtnHome",
			"show", "inspect Player Transform", "inspect TimeManager TimeManager", "inspect GameStateManager GameStateManager");

		Assert.StartsWith("UI_Home\n", output);
		Assert.Contains("position = (0, 0, 0)", output);
		Assert.Contains("timer = 0\n", output);
		Assert.Contains("currentGameState = GAME_OVER", output);
		Assert.Contains("Game ended by user", errors);
	}

	[Fact]
	public void AMistypedCommandOrNameIsSaidAndTheRunGoesOn()
	{
		// Each bad command, name, member, number or argument gets one line and the run goes on, so
		// the free ride still starts at the end; BtnPause is not active before a game starts, and
		// 1e20 is too large for an Int32.
		var (output, _) = Game.Run("jump", "click BtnNowhere", "click BtnPause", "inspect Player Nothing", "wait x",
			"call GameEndManager GameEndManager gameEndedByFall 1", "call Player Rigidbody AddForce 5",
			"call TimeManager TimeManager startCountDown 1e20", "click BtnStartFree", "inspect GameStateManager GameStateManager");
		Assert.Equal(new[] { "unknown command: jump", "no object named BtnNowhere", "BtnPause is not active", "Player has no Nothing",
			"not a number: x", "GameEndManager has no public gameEndedByFall taking 1 arguments",
			"5 is not a Vector3", "1e20 is not a Int32", "currentGameState = RUNNING" }, output.Trim().Split('\n'));
	}
}

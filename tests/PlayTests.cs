// Driving, clearing weeds and the game's ends, run from the start as a player would.
using System.IO;
using Xunit;

public class PlayTests
{
	/// <summary>
	/// Builds a weed's object name from a field name by dropping its first five characters, so
	/// "Field1" with weed 2 gives "Weed1_2"; a field name shorter than five characters makes
	/// Substring throw.
	/// </summary>
	private static string weeds(string field, int weed)
	{
		return "Weed" + field.Substring(5) + "_" + weed;
	}

	[Fact]
	public void ThePedalsDriveTheTractorAlongItsHeading()
	{
		var game = new Game();
		// Five seconds of gas in free mode; the speed reached is kept for the braking check below.
		game.Ask("click BtnStartFree", "press BtnGas", "wait 5");
		int speed = int.Parse(game.Label("lblSpeed"));
		Assert.InRange(speed, 40, 100);
		// The position, read through Game.Number, must pass 30 after the drive.
		Assert.True(Game.Number(game.Value("Player", "Transform", "position")) > 30);
		Assert.Equal("0.1", game.Label("lblDistance"));

		game.Ask("release BtnGas", "press BtnBreak", "wait 1");
		// One second of braking must take at least 30 off the speed without stopping; from 70, for
		// example, the label must read 1 to 40.
		Assert.InRange(int.Parse(game.Label("lblSpeed")), 1, speed - 30);
		// Three more seconds bring the tractor to a standstill, so reverse is measured from a
		// fixed point.
		game.Ask("wait 3", "release BtnBreak");
		Assert.Equal("0", game.Label("lblSpeed"));
		float stopped = Game.Number(game.Value("Player", "Transform", "position"));
		game.Ask("press BtnReverse", "wait 2");
		// Two seconds of reverse must carry it more than one unit back from where it stopped.
		Assert.True(Game.Number(game.Value("Player", "Transform", "position")) < stopped - 1);
		game.End();
	}

	[Fact]
	public void TheSteeringWheelTurnsTheMovingTractorAndSpringsBack()
	{
		var game = new Game();
		// All drag points lie 50 from (100, 100): the wheel is pressed at (100, 150) and dragged a
		// quarter circle to (150, 100), which must give 0.18.
		game.Ask("click BtnStartFree", "press BtnGas", "wait 2", "drag SteeringWheel 100 150", "press SteeringWheel", "drag SteeringWheel 150 100");
		Assert.Equal("0.18", game.Value("SteeringWheel", "CarSteeringWheel", "wheelAngleScaledToOne"));
		// Going round the whole circle and a quarter more must stop the wheel at 1 rather than
		// growing past it.
		game.Ask("drag SteeringWheel 101 50", "drag SteeringWheel 50 100", "drag SteeringWheel 99 150", "drag SteeringWheel 150 100", "drag SteeringWheel 101 50");
		Assert.Equal("1", game.Value("SteeringWheel", "CarSteeringWheel", "wheelAngleScaledToOne"));
		game.Ask("wait 1");
		// After a second at full lock the front left wheel steers 30 degrees and the rotation,
		// read with Game.Number's second argument 1, passes 110.
		Assert.Equal("30", game.Value("WheelFL", "WheelCollider", "steerAngle"));
		Assert.True(Game.Number(game.Value("Player", "Transform", "rotation"), 1) > 110);

		// Letting go brings the wheel back to 0 within a second, with no drag back.
		game.Ask("release SteeringWheel", "wait 1");
		Assert.Equal("0", game.Value("SteeringWheel", "CarSteeringWheel", "wheelAngleScaledToOne"));
		game.End();
	}

	[Fact]
	public void ClearingTheFieldsWeedsMovesOnToAnotherFieldWithANewCountdown()
	{
		var game = new Game();
		game.Ask("click BtnStartLevel", "wait 10");
		string field = game.Value("ArableFieldManager", "ArableFieldManager", "currentField");
		// Picks the first weed of a field other than the current one; touching it must answer only
		// that it is not active and leave the count at 0/3.
		string hidden = field == "Field1" ? "Weed2_1" : "Weed1_1";
		Assert.Equal(new[] { hidden + " is not active" }, game.Ask("touch Player " + hidden));
		Assert.Equal("0/3", game.Label("lblWeeds"));

		// A touched weed counts once and is deactivated.
		game.Ask("touch Player " + weeds(field, 1));
		Assert.Equal("1/3", game.Label("lblWeeds"));
		Assert.Equal("False", game.Value(weeds(field, 1), "Transform", "activeSelf"));

		// The third weed finishes the field: another field becomes current with its weeds active,
		// the weed count resets and the clock restarts at 02:00 although ten seconds had run.
		game.Ask("touch Player " + weeds(field, 2), "touch Player " + weeds(field, 3));
		string next = game.Value("ArableFieldManager", "ArableFieldManager", "currentField");
		Assert.NotEqual(field, next);
		Assert.Equal("True", game.Value(weeds(next, 2), "Transform", "activeSelf"));
		Assert.Equal("+1", game.Label("lblFields"));
		Assert.Equal("0/3", game.Label("lblWeeds"));
		Assert.Equal("02:00", game.Label("lblTime"));
		game.End();
	}

	[Fact]
	public void TimeUpEndsAFieldClearingGameButNotAFreeRide()
	{
		// Game.Run returns the output and the log separately; 121 seconds is one past the
		// two-minute countdown.
		var (output, errors) = Game.Run("click BtnStartLevel", "press BtnGas", "wait 121", "show",
			"inspect GameStateManager GameStateManager", "inspect Player Transform");
		// The game-over screen must lead the output, the player is reset to the origin, and both
		// the end and the save are logged.
		Assert.StartsWith("UI_GameOver\n", output);
		Assert.Contains("lblCurrentCollectedItems: Now: 0", output);
		Assert.Contains("lblBestCollectedItems: Best: 0", output);
		Assert.Contains("currentGameState = GAME_OVER", output);
		Assert.Contains("position = (0, 0, 0)", output);
		Assert.Contains("Game ended by time is up", errors);
		Assert.Contains("DatabaseManager: Saved Game!", errors);

		// The same 121 seconds on a free ride leave the game running.
		Assert.Contains("currentGameState = RUNNING", Game.Run("click BtnStartFree", "wait 121", "inspect GameStateManager GameStateManager").output);
	}

	[Fact]
	public void ReplayNextAndStartRestartTheGame()
	{
		var game = new Game();
		// Replay after time up starts a new field-clearing game: a second later the clock reads
		// 01:59 and the arrow shows.
		game.Ask("click BtnStartLevel", "wait 121", "click BtnReplay", "wait 1");
		Assert.Equal("01:59", game.Label("lblTime"));
		Assert.Equal("True", game.Value("Arrow", "Transform", "activeSelf"));
		Assert.Equal("RUNNING", game.Value("GameStateManager", "GameStateManager", "currentGameState"));

		// The game-over screen is forced on a free ride; Replay must restart a free ride, as the
		// clock counting up to 00:02 and the hidden arrow show.
		game.Ask("click BtnPause", "click BtnHome", "click BtnStartFree", "wait 1", "call UIRoot UIManager setUI MAIN_MENU_GAME_OVER true",
			"click BtnReplay", "wait 2");
		Assert.Equal("00:02", game.Label("lblTime"));
		Assert.Equal("False", game.Value("Arrow", "Transform", "activeSelf"));
		Assert.Equal("RUNNING", game.Value("GameStateManager", "GameStateManager", "currentGameState"));

		// Next from a forced win screen and Start from the home menu must each land on the play
		// screen with the game running.
		foreach (string[] restart in new[] {
			new[] { "call UIRoot UIManager setUI MAIN_MENU_GAME_WIN true", "click BtnNext" },
			new[] { "click BtnPause", "click BtnHome", "click BtnStart" } }) {
			game.Ask(restart);
			Assert.Equal("UI_GamePlay", game.Ask("show")[0]);
			Assert.Equal("RUNNING", game.Value("GameStateManager", "GameStateManager", "currentGameState"));
		}
		game.End();
	}

	[Fact]
	public void OnlyLevelsUpToTheLastAchievedOneStart()
	{
		var game = new Game();
		var levels = game.Ask("call UIRoot UIManager setUI MAIN_MENU_LEVELS true", "show");
		// Only level 1 is at full alpha, and clicking the dimmed level 2 must leave the screen
		// unchanged.
		Assert.Equal(new[] { "UI_Levels", "BtnLevel1 (alpha 1)", "BtnLevel2 (alpha 0.5)", "BtnLevel3 (alpha 0.5)", "BtnHome" }, levels);
		Assert.Equal(levels, game.Ask("click BtnLevel2", "show"));

		// Level1_1 is moved away first so starting level 1 can be seen to put it back; that
		// level's countdown starts near 12 seconds.
		game.Ask("move Level1_1 7 7 7", "click BtnLevel1");
		Assert.Equal("(100, 0, 35)", game.Value("Level1_1", "Transform", "position"));
		Assert.Equal("True", game.Value("Level1", "Transform", "activeSelf"));
		Assert.InRange(Game.Number(game.Value("TimeManager", "TimeManager", "countDown")), 11.9f, 12f);
		Assert.Equal("UI_GamePlay", game.Ask("show")[0]);
		Assert.Equal("RUNNING", game.Value("GameStateManager", "GameStateManager", "currentGameState"));
		game.End();

		// The save stays in game.folder; raising the last achieved level there and opening a new
		// Game on that folder unlocks level 3, whose countdown starts near 36.
		string save = Path.Combine(game.folder, "SaveGame.json");
		File.WriteAllText(save, File.ReadAllText(save).Replace("\"KeyLastAchievedLevel\": 1", "\"KeyLastAchievedLevel\": 3"));
		var next = new Game(game.folder);
		Assert.Contains("BtnLevel3 (alpha 1)", next.Ask("call UIRoot UIManager setUI MAIN_MENU_LEVELS true", "show"));
		next.Ask("click BtnLevel3");
		Assert.InRange(Game.Number(next.Value("TimeManager", "TimeManager", "countDown")), 35.9f, 36f);
		next.End();
	}

	[Fact]
	public void FallingOffEndsTheGame()
	{
		// Dropping the player to -150 on the second axis must end the game by fall within a tenth
		// of a second and reset the player.
		var (output, errors) = Game.Run("click BtnStartFree", "press BtnGas", "wait 2", "move Player 0 -150 0", "wait 0.1",
			"inspect GameStateManager GameStateManager", "inspect Player Transform");
		Assert.Contains("currentGameState = GAME_OVER", output);
		Assert.Contains("position = (0, 0, 0)", output);
		Assert.Contains("Game ended by fall", errors);
	}

	[Fact]
	public void ACrashCostsEnginePowerThatANearMissRestoresInSlowMotion()
	{
		var game = new Game();
		game.Ask("click BtnStartFree", "touch NearMissZone Car");
		// A near miss before any crash does not count.
		Assert.Equal("0", game.Value("NearMissZone", "NearMissManager", "nearMissCounter"));

		// A crash counts once, marks the obstacle crashed and lowers the motor's peak to 176.
		game.Ask("touch Player Obstacle");
		Assert.Equal("1", game.Value("Player", "CrashDetector", "crashCounter"));
		Assert.Equal("True", game.Value("Obstacle", "Crashable", "isCrashed"));
		Assert.Equal("176", game.Value("Player", "CarControl", "motorPerformancePeak"));

		// After the crash a near miss counts, restores the peak to 200 and slows time: half a
		// second moves the timer only 0.05 to 0.2.
		float before = Game.Number(game.Value("TimeManager", "TimeManager", "timer"));
		game.Ask("touch NearMissZone Car", "wait 0.5");
		Assert.Equal("1", game.Value("NearMissZone", "NearMissManager", "nearMissCounter"));
		Assert.Equal("200", game.Value("Player", "CarControl", "motorPerformancePeak"));
		Assert.InRange(Game.Number(game.Value("TimeManager", "TimeManager", "timer")) - before, 0.05f, 0.2f);
		// Two seconds later slow motion is over, so one second of waiting moves the timer by about
		// one.
		game.Ask("wait 2");
		before = Game.Number(game.Value("TimeManager", "TimeManager", "timer"));
		game.Ask("wait 1");
		Assert.InRange(Game.Number(game.Value("TimeManager", "TimeManager", "timer")) - before, 0.99f, 1.01f);
		game.End();
	}

	[Fact]
	public void TheBestIsSavedAndShownAtTheNextStart()
	{
		var game = new Game();
		game.Ask("click BtnStartLevel");
		string field = game.Value("ArableFieldManager", "ArableFieldManager", "currentField");
		// End runs its commands before ending: three weeds clear one field, then time runs out and
		// that best is saved.
		game.End("touch Player " + weeds(field, 1), "touch Player " + weeds(field, 2), "touch Player " + weeds(field, 3), "wait 121");
		string save = Path.Combine(game.folder, "SaveGame.json");
		Assert.Contains("\"KeyBestFieldCleared\": 1", File.ReadAllText(save));

		// A new Game on the same folder shows the saved best; the save is then deleted, and ending
		// this game writes it again with that best.
		var next = new Game(game.folder);
		Assert.Equal("BEST: 1", next.Label("lblBestItemsCollected"));
		File.Delete(save);
		next.End();
		Assert.Contains("\"KeyBestFieldCleared\": 1", File.ReadAllText(save));
	}

	[Fact]
	public void TheSlowMotionEndSlowsTimeThenEndsTheGame()
	{
		var game = new Game();
		game.Ask("click BtnStartFree", "wait 1", "call GameEndManager GameEndManager startSlowMotionEnd");
		// The slow-motion end hides every screen, so "show" prints nothing.
		Assert.Empty(game.Ask("show"));
		float before = Game.Number(game.Value("TimeManager", "TimeManager", "timer"));
		game.Ask("wait 0.5");
		// Half a second moves the timer only 0.1 to 0.45 while the game still runs; a second later
		// it is over and the timer is 0.
		Assert.InRange(Game.Number(game.Value("TimeManager", "TimeManager", "timer")) - before, 0.1f, 0.45f);
		Assert.Equal("RUNNING", game.Value("GameStateManager", "GameStateManager", "currentGameState"));
		game.Ask("wait 1");
		Assert.Equal("GAME_OVER", game.Value("GameStateManager", "GameStateManager", "currentGameState"));
		Assert.Equal("0", game.Value("TimeManager", "TimeManager", "timer"));
		game.End();
	}
}

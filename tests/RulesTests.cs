// Rules with no screen, tested in process: the saved game's DB over Easy Save 2, the clock's text, the detectors'
// layer masks, and a new field or bus stop drawn where there is only one.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class RulesTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test points the persistent data path at
	/// its own new temporary folder and starts with an empty save.
	/// </summary>
	public RulesTests()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
	}

	[Fact]
	public void ValuesListsAndDictionariesComeBackAsSaved()
	{
		DB.saveDataInt("i", 42);
		DB.saveDataFloat("f", 0.8f);
		DB.saveDataBool("b", true);
		DB.saveDataList("l", new List<string> { "a", "b" });
		DB.saveDataDictionary("d", new Dictionary<string, int> { { "x", 1 } });

		// Each loader takes the key, a default and whether to save that default; every key here
		// exists, so the saved values come back.
		Assert.Equal(42, DB.loadDataInt("i", 0, false));
		Assert.Equal(0.8f, DB.loadDataFloat("f", 0f, false));
		Assert.True(DB.loadDataBool("b", false, false));
		Assert.Equal(new List<string> { "a", "b" }, DB.loadDataList("l", new List<string>(), false));
		Assert.Equal(1, DB.loadDataDictionary("d", new Dictionary<string, int>(), false)["x"]);
	}

	[Fact]
	public void AMissingKeyGivesTheDefaultAndIsSavedOnlyWhenAskedTo()
	{
		// With nothing saved, the int loader gives its default but the list and dictionary loaders
		// give null, and with false nothing is written.
		Assert.Equal(7, DB.loadDataInt("missing", 7, false));
		Assert.False(DB.isExist("missing"));
		Assert.Null(DB.loadDataList("missingList", new List<int> { 1 }, false));
		Assert.Null(DB.loadDataDictionary("missingDictionary", new Dictionary<int, int>(), false));

		// With true the default is written, so a later load with another default still gets 7, and
		// a list saved this way becomes a key.
		Assert.Equal(7, DB.loadDataInt("missing", 7, true));
		Assert.Equal(7, DB.loadDataInt("missing", 0, false));
		Assert.Equal(new List<int> { 1 }, DB.loadDataList("missingList", new List<int> { 1 }, true));
		Assert.True(DB.isExist("missingList"));
	}

	[Fact]
	public void DeletingTheDatabaseForgetsEveryKey()
	{
		DB.saveDataInt("i", 1);
		// After deleteDatabase a key saved earlier is gone and its load falls back to the default.
		DB.deleteDatabase();
		Assert.False(DB.isExist("i"));
		Assert.Equal(3, DB.loadDataInt("i", 3, false));
	}

	/// <summary>
	/// The fraction is dropped, so 9.4 shows 00:09; 725 is 12 minutes 5 seconds; 3725 passes an
	/// hour and gains an hours field, 01:02:05.
	/// </summary>
	[Theory]
	[InlineData(9.4f, "00:09")]
	[InlineData(725f, "12:05")]
	[InlineData(3725f, "01:02:05")]
	public void GameTimeShowsMinutesAndSecondsAndAnyHours(float seconds, string text)
	{
		Assert.Equal(text, TimeManager.getGameTime(seconds));
	}

	[Fact]
	public void ADetectorsLayerMaskTakesAnObjectOnAnyOfItsLayers()
	{
		var player = new GameObject("LayerPlayer");
		player.AddComponent<Collider>();
		CrashDetector crash = player.AddComponent<CrashDetector>();
		CollisionDetector collision = player.AddComponent<CollisionDetector>();
		// The mask sets bits 8 and 9, 768, and the rock sits on layer 9.
		crash.detectionLayer = collision.detectionLayer = (1 << 8) | (1 << 9);
		var rock = new GameObject("Rock") { layer = 9 };
		rock.AddComponent<Collider>();

		// Both touches must count, the first under each detector's default mode and the second
		// under LAYER.
		Engine.touch(player, rock);
		crash.detectionType = CrashDetector.CrashDetection.LAYER;
		collision.collisionLevel = CollisionDetector.CollisionLevel.LAYER;
		Engine.touch(player, rock);
		Assert.Equal(2, crash.crashCounter);
		Assert.Equal(2, collision.collisonCounter);

		// A trigger still counts for the collision detector and deactivates the rock.
		rock.collider.isTrigger = true;
		Engine.touch(player, rock);
		Assert.Equal(3, collision.collisonCounter);
		Assert.False(rock.activeSelf);
	}

	[Fact]
	public void WithOneFieldOrOneBusStopThatOneIsDrawnAgain()
	{
		// The managers shared through Managers.Instance are built before the field manager draws a
		// field.
		Managers.Instance.timeManager = new GameObject("TimeManager").AddComponent<TimeManager>();
		Managers.Instance.gpsManager = new GameObject("GpsManager").AddComponent<GpsManager>();
		ArableFieldManager fields = new GameObject("ArableFieldManager").AddComponent<ArableFieldManager>();
		ArableFiled field = new GameObject("Field").AddComponent<ArableFiled>();
		field.level = field.gameObject.AddComponent<Level>();
		fields.fields = new[] { field };
		fields.setRandomField();
		// The countdown is set to 1 so the second draw's reset to 120 can be seen; with one field
		// the draw must give that field again.
		Managers.Instance.timeManager.countDown = 1;
		fields.setRandomField();
		Assert.Same(field, fields.currentField);
		Assert.Equal(120, Managers.Instance.timeManager.countDown);

		BusStopManager busStops = new GameObject("BusStopManager").AddComponent<BusStopManager>();
		BusStop stop = new GameObject("BusStop").AddComponent<BusStop>();
		stop.spawnPoint = stop.transform;
		busStops.busStops = new[] { stop.gameObject };
		busStops.passanger = new GameObject("Passanger");
		busStops.startManager();
		busStops.passanger.SetActive(false);
		// With one stop, a collected passenger must come back active.
		busStops.passangerCollected(null, null, 1);
		Assert.True(busStops.passanger.activeSelf);
		UnityEngine.Object.Destroy(busStops.gameObject);
	}
}

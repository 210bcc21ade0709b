// Rules with no screen, tested in process: the saved game's DB over Easy Save 2, and the clock's text.
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

public class RulesTests
{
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

		Assert.Equal(42, DB.loadDataInt("i", 0, false));
		Assert.Equal(0.8f, DB.loadDataFloat("f", 0f, false));
		Assert.True(DB.loadDataBool("b", false, false));
		Assert.Equal(new List<string> { "a", "b" }, DB.loadDataList("l", new List<string>(), false));
		Assert.Equal(1, DB.loadDataDictionary("d", new Dictionary<string, int>(), false)["x"]);
	}

	[Fact]
	public void AMissingKeyGivesTheDefaultAndIsSavedOnlyWhenAskedTo()
	{
		Assert.Equal(7, DB.loadDataInt("missing", 7, false));
		Assert.False(DB.isExist("missing"));
		Assert.Null(DB.loadDataList("missingList", new List<int> { 1 }, false));
		Assert.Null(DB.loadDataDictionary("missingDictionary", new Dictionary<int, int>(), false));

		Assert.Equal(7, DB.loadDataInt("missing", 7, true));
		Assert.Equal(7, DB.loadDataInt("missing", 0, false));
		Assert.Equal(new List<int> { 1 }, DB.loadDataList("missingList", new List<int> { 1 }, true));
		Assert.True(DB.isExist("missingList"));
	}

	[Fact]
	public void DeletingTheDatabaseForgetsEveryKey()
	{
		DB.saveDataInt("i", 1);
		DB.deleteDatabase();
		Assert.False(DB.isExist("i"));
		Assert.Equal(3, DB.loadDataInt("i", 3, false));
	}

	[Theory]
	[InlineData(9.4f, "00:09")]
	[InlineData(725f, "12:05")]
	[InlineData(3725f, "02:05")]
	public void GameTimeShowsMinutesAndSeconds(float seconds, string text)
	{
		Assert.Equal(text, TimeManager.getGameTime(seconds));
	}
}

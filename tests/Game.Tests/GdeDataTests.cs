using System;
using System.IO;
using GameDataEditor;
using Xunit;

namespace Game.Tests
{
	// The game data: defaults from the data file, saved progress over them.
	public class GdeDataTests
	{
		// A fresh save folder and the data file loaded, as at the first start.
		internal static void FreshData()
		{
			string dir = Path.Combine(Path.GetTempPath(), "games-tests-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
			Assert.True(GDEDataManager.Init("gde_data"));
		}

		[Fact]
		public void SavedValuesOverrideTheFileUntilReset()
		{
			FreshData();
			GDEUserDataData user;
			Assert.True("UserData".TryGetCustom(out user));
			Assert.Equal(500, user.money);
			Assert.Equal("bat1", user.nowbat);
			Assert.Equal(new[] { 6f, 4f, 2f }, user.ballBaseAddUpForce);

			user.money = 750;
			user.ballBaseAddUpForce[0] = 9;
			user.Set_ballBaseAddUpForce();
			GDEDataManager.Init("gde_data");
			"UserData".TryGetCustom(out user);
			Assert.Equal(750, user.money);
			Assert.Equal(9f, user.ballBaseAddUpForce[0]);

			user.Reset_money();
			Assert.Equal(500, user.money);
			"UserData".TryGetCustom(out user);
			Assert.Equal(500, user.money);
		}
	}
}

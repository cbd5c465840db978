using System;
using System.IO;
using System.Linq;
using GameDataEditor;
using Xunit;

namespace Game.Tests
{
	// The game data: defaults from the data file, saved progress over them, custom references.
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

		[Fact]
		public void CustomFieldsLoadTheRecordsTheyName()
		{
			FreshData();
			GDEBatData bat;
			Assert.True(GDEDataExtensions.TryGetCustom("bat2", out bat));
			Assert.Equal("batUnlock2", bat.unLockItem.Key);
			Assert.Equal("DollarAndRaiseLevel", bat.unLockItem.unlockType.Key);
			Assert.Equal(GDEItemTypeDataKeys.Bat.ToString(), bat.unLockItem.itemType.Key);

			// A sold item is owned in every record loaded after it.
			bat.unLockItem.goodCount = 0;
			GDELotteryData prize;
			GDEDataManager.DataDictionary.TryGetCustom<string, object, GDELotteryData>("Lottery10", out prize);
			Assert.Equal(1, prize.unLockItem.goodCount);
			"bat2".TryGetCustom(out bat);
			Assert.Equal(0, bat.unLockItem.goodCount);

			GDEBatData missing;
			Assert.False("bat99".TryGetCustom(out missing));
			Assert.Null(missing);
		}

		[Fact]
		public void DataListsHoldEveryRecordOfTheSchemaInFileOrder()
		{
			FreshData();
			Assert.Equal(Enumerable.Range(1, 18).Select(n => "bat" + n), GDEDataExtensions.GetDataList<GDEBatData>().Select(b => b.Key));
			var targets = GDEDataExtensions.GetDataList<GDETargetData>();
			Assert.Equal(16, targets.Count);
			Assert.Equal("target0", targets[0].Key);
			Assert.True(targets.Zip(targets.Skip(1), (a, b) => a.targetDistance < b.targetDistance).All(x => x));
		}
	}
}

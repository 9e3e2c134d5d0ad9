/*
 * Checks the game's app-wide jobs through the captured output, PlayerPrefs and the saved files.
 * These are analytics reaching each service, cached settings used with the server out of reach,
 * phone settings overriding Android's and the root's, pause and resume, the install date, and
 * one-time data migration. Player.Reset between Play calls acts as a relaunch on the same data
 * folder, because the next Play finds no context and launches the game again.
 */
using System.Collections;
using System.IO;
using System.Linq;
using Brametor.Common.Settings.Impl.Http;
using Brametor.Common.Utils;
using Brametor.Common.Vendor.JSON;
using LorvoVan.CrosswordBase.Model.Filters.API;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Crossword.Tests
{
	public class AppJobsTests : GameTest
	{
		private const string CachedAppSettings = "mobi.lorvovan.common.appsettings.serializedAppSettings";
		private const string StarterPack = "mobi.lorvovan.crossword.en.free.us.starterpack";

		private static string Mutable(string file)
		{
			return Path.Combine(Application.persistentDataPath, "Mutable", file);
		}

		/// <summary>A saved file without the keys that an older version did not write.</summary>
		private static string Older(string file, params string[] keys)
		{
			// Only the returned text lacks the keys; the file on disk is left as it was.
			var json = (Hashtable)JSON.JsonDecode(File.ReadAllText(Mutable(file)));
			foreach (string key in keys)
			{
				json.Remove(key);
			}
			return JSON.JsonEncode(json);
		}

		[Fact]
		public void AnalyticsOfAPlayReachEachService()
		{
			Play("pack 1", "puzzle 1", "wait 6", "tap Dismiss", "tap OnBtLookupClicked", "wait 2", "tap OnBtRevealAllClicked", "tap HandleBt1Clicked", "wait 8");
			var products = Context.GameManager.UserProductsManager;
			// Single() also requires exactly one pack on sale; its id must be pack_004 for the
			// approval below to find the waiting purchase.
			products.PurchaseProduct(products.PackProducts.Single(), "test", null, null);
			UnityPurchasing.ApprovePurchaseForTest("pack_004");
			Play("wait 1");

			string log = Output.ToString();
			Assert.Contains("[UnityAnalytics] screen.gameplay {}", log);
			Assert.Contains("[GoogleAnalytics] LogScreen(\"Screen.Gameplay\")", log);
			Assert.Contains("[UnityAnalytics] puzzleStarted {pack_id=pack-001, puzzle_id=pack-001-1, puzzle_number=1}", log);
			Assert.Contains("[UnityAnalytics] itemUsed.LookUp {source_id=onelook.com}", log);
			Assert.Contains("[UnityAnalytics] puzzleCompleted {pack_id=pack-001, puzzle_id=pack-001-1", log);
			Assert.Contains("[UnityAnalytics] puzzleCompletedItems {used_look_up=1, used_reveal_letter=0, used_reveal_word=0, used_reveal_all=1", log);
			Assert.Contains("[OneSignal] SendTag(\"puzzles_completed\", \"1-5\")", log);
			Assert.Contains("[UnityAnalytics] transaction.completed {product_id=pack_004", log);
			Assert.Contains("[GoogleAnalytics] LogTransaction(", log);
		}

		[Fact]
		public void CachedAppSettingsDriveTheFeaturesWhenTheServerIsGone()
		{
			Play();
			string cached = PlayerPrefs.GetString(CachedAppSettings);
			Player.Reset();
			// The changed lookup address shows whether the cached settings, not fresh ones, set
			// the feature.
			PlayerPrefs.SetString(CachedAppSettings, cached.Replace("http://www.onelook.com/", "http://lookup.example/"));
			PlayWithoutServer("pack 1", "puzzle 1", "wait 6", "tap Dismiss", "tap OnBtLookupClicked", "wait 2");

			Assert.Equal("http://lookup.example/reverse-dictionary.shtml?s=%3F%3F%3F:Feline%20pet", Application.OpenedURLs.Single());
		}

		[Fact]
		public void AppSettingsOfThePhoneWinOverAndroidsAndThoseOverTheRoots()
		{
			// Each key is set at the root (0), for Android (1) and for the phone (2); the keys are walked in hash order.
			const string Keys = "'a':N,'b':N,'c':N,'d':N,'e':N,'f':N,'g':N,'h':N,'use_cases':[N]";
			// For key a this gives a:0 at the root, a:1 under android and a:2 under its phone;
			// single quotes then become double.
			string json = ("{" + Keys.Replace("N", "0") + ",'android':{" + Keys.Replace("N", "1") + ",'phone':{" + Keys.Replace("N", "2") + "}}}").Replace('\'', '"');

			var settings = (Hashtable)JSON.JsonDecode(new AppSettingsJsonResponseParser(Platform.Android, QuaneLio.Common.App.DeviceType.Phone).Parse(json));

			Assert.Equal("2 2 2 2 2 2 2 2", string.Join(" ", "abcdefgh".Select(key => settings[key.ToString()])));
			// Plain values are overridden, but the use_cases lists are expected joined with the
			// deepest first: 2 1 0.
			Assert.Equal("2 1 0", string.Join(" ", ((ArrayList)settings["use_cases"]).ToArray()));
		}

		[Fact]
		public void PauseStopsTheClockResumeFetchesTheSettingsAndQuitStopsTheCron()
		{
			Play("pack 1", "puzzle 1", "wait 6", "tap Dismiss", "wait 3", "pause", "wait 30", "resume", "wait 2", "pause");
			int time = SavedTime();
			var cron = Context.Cron;
			bool cronRan = cron.IsRunnig;

			Play("resume", "quit");

			// The 30 s spent paused would push the saved time past 10000 ms; the played waits
			// alone stay within the range.
			Assert.InRange(time, 4000, 10000);
			// There is one settings GET at launch and one on each of the two resumes.
			Assert.Equal(3, Count("[WWW] GET https://s3.amazonaws.com/files.studio.example/crossword/live/settings/v1/app_settings.json"));
			Assert.True(cronRan);
			Assert.False(cron.IsRunnig);
		}

		[Fact]
		public void FirstInstallDateIsKeptByLaterLaunches()
		{
			Play();
			var first = Context.CurrentInstallation;
			Player.Reset();
			Play();

			Assert.True(first.IsNewInstall);
			Assert.False(Context.CurrentInstallation.IsNewInstall);
			// The second launch, on the same data folder, must read the first date back to the
			// tick.
			Assert.Equal(first.UTCInstallDate.Ticks, Context.CurrentInstallation.UTCInstallDate.Ticks);
		}

		[Fact]
		public void MigrationStepsRunOnceOnTheOlderVersionsData()
		{
			Play();
			Player.Reset();
			// The older version kept its packs under store ids, with no index and no migration flags.
			File.WriteAllText(Mutable("PackMetadatas/" + StarterPack + ".txt"), Older("PackMetadatas/pack-001.txt", "offset", "sort_position")
				.Replace("\"pack-001\"", "\"" + StarterPack + "\"").Replace("Warm Up", "Starter Pack").Replace("\"locked\":false", "\"locked\":true"));
			// The older user file lacks show_packs_filter and lists the starter pack first in
			// pack_ids.
			File.WriteAllText(Mutable("Users/DefaultUserId.txt"), Older("Users/DefaultUserId.txt", "show_packs_filter")
				.Replace("\"pack_ids\":[", "\"pack_ids\":[\"" + StarterPack + "\","));
			File.Delete(Mutable("packIndex.json"));
			// The empty suffix removes the base flag and the others remove each version's flag, so
			// no migration step is marked as done.
			foreach (string version in new[] { "", ".1.1.9", ".1.2.2", ".1.2.3", ".1.2.8" })
			{
				PlayerPrefs.DeleteKey("mobi.lorvovan.crossword.packMigrationKey" + version);
			}

			Play();
			var starter = Context.GameManager.GetIndexPacksUseCase.GetPack(StarterPack);
			var filter = Context.GameManager.LocalUserManager.CurrentUser.ShowPacksFilter;
			// Setting the filter to All and relaunching shows whether the migration runs again;
			// the last assert expects All to stay.
			Context.GameManager.LocalUserManager.CurrentUser.ShowPacksFilter = ShowPacksFilter.All;
			Context.GameManager.LocalUserManager.Save();
			Player.Reset();
			Play();

			Assert.Equal("T. Blake, Vol. 1", starter.Title);
			Assert.Equal("13x13", starter.Size);
			Assert.True(starter.PuzzleMetadatas.All(p => !p.Locked));
			Assert.Equal(ShowPacksFilter.Uncompleted, filter);
			Assert.Equal(ShowPacksFilter.All, Context.GameManager.LocalUserManager.CurrentUser.ShowPacksFilter);
		}
	}
}

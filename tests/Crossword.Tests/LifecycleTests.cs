/*
 * Checks that the app cron raises minute and day events when the player starts or resumes,
 * measured from a last-run time stored in player prefs. Ticks writes that time under the cron
 * manager's key, builds a fresh AppCronManager, counts MinuteChanged in slot 0 and DayChanged in
 * slot 1, and then runs the given action.
 */
using System;
using Brametor.Common.Cron.Impl;
using Brametor.Common.Lifecycle.Impl;
using Brametor.Common.Utils;
using UnityEngine;
using Xunit;

namespace Crossword.Tests
{
	public class LifecycleTests : Device
	{
		private static int[] Ticks(DateTime lastRun, Action when)
		{
			// The stored ticks are the last run that the elapsed time is measured from.
			PlayerPrefsHelper.SetLong(CronManager.PlayerPrefsKeyDateTimeNow, lastRun.Ticks);
			var cron = new AppCronManager(AppLifecycleManager.Make(), new CronManager());
			var ticks = new int[2];
			cron.MinuteChanged += (sender, e) => ticks[0]++;
			cron.DayChanged += (sender, e) => ticks[1]++;
			when();
			return ticks;
		}

		[Fact]
		public void CronReportsTheDaysAndMinutesPassedSinceTheLastRunAtStartAndResume()
		{
			int[] atStart = Ticks(DateTime.Now.AddDays(-1), () => Player.Frame());
			DateTime twoMinutesAgo = DateTime.Now.AddMinutes(-2);
			// A pause followed by a resume stands for the app returning to the foreground.
			int[] atResume = Ticks(twoMinutesAgo, () => { Player.SetPaused(true); Player.SetPaused(false); });
			DateTime stored = new DateTime(PlayerPrefsHelper.GetLong(CronManager.PlayerPrefsKeyDateTimeNow));

			Assert.Equal(1, atStart[1]);
			// A day tick is expected only if two minutes ago was still the previous day, such as
			// just after midnight.
			Assert.Equal(new[] { 1, twoMinutesAgo.Day == stored.Day ? 0 : 1 }, atResume);
			// After the resume, the stored last-run time is moved forward to the present.
			Assert.InRange(stored, twoMinutesAgo.AddMinutes(2), DateTime.Now);
		}
	}
}

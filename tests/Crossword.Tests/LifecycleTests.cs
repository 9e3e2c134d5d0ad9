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
		[Fact]
		public void CronStartsWithTheAppAndReportsADayPassedSinceTheLastRun()
		{
			PlayerPrefsHelper.SetLong(CronManager.PlayerPrefsKeyDateTimeNow, DateTime.Now.AddDays(-1).Ticks);
			var cron = new AppCronManager(AppLifecycleManager.Make(), new CronManager());
			int days = 0;
			cron.DayChanged += (sender, e) => days++;

			Player.Frame();

			Assert.Equal(1, days);
			Assert.Equal(DateTime.Now.Date, new DateTime(PlayerPrefsHelper.GetLong(CronManager.PlayerPrefsKeyDateTimeNow)).Date);
		}
	}
}

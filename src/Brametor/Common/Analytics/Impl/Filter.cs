/*
 * Turns raw numbers into fixed bucket labels for analytics, so reported values group into a small
 * set of strings. Each method checks upper bounds in ascending order and returns the first match;
 * every bound is inclusive, and anything past the last bound gets an open-ended label.
 */
using System;

namespace Brametor.Common.Analytics.Impl
{
    public static class Filter
    {
        public static string GetTimeElapsedInMinutesRange(TimeSpan timeElapsed)
        {
            // TotalMinutes keeps fractions: 1.0 minutes gives "0-1min", 1.5 gives "1-3min" and
            // 40.2 gives "40-Nmin". A negative span passes the first check and gives "0-1min".
            var totalMinutes = timeElapsed.TotalMinutes;
            if (totalMinutes <= 1)
            {
                return "0-1min";
            }
            if (totalMinutes <= 3)
            {
                return "1-3min";
            }
            if (totalMinutes <= 5)
            {
                return "3-5min";
            }
            // The first three buckets are 1, 2 and 2 minutes wide; from here each bucket is five
            // minutes wide up to 40.
            if (totalMinutes <= 10)
            {
                return "5-10min";
            }
            if (totalMinutes <= 15)
            {
                return "10-15min";
            }
            if (totalMinutes <= 20)
            {
                return "15-20min";
            }
            if (totalMinutes <= 25)
            {
                return "20-25min";
            }
            if (totalMinutes <= 30)
            {
                return "25-30min";
            }
            if (totalMinutes <= 35)
            {
                return "30-35min";
            }
            if (totalMinutes <= 40)
            {
                return "35-40min";
            }

            return "40-Nmin";
        }

        public static string GetPointsRange(int points)
        {
            // For example, 10 gives "0-10", 11 gives "11-50", 2000 gives "1501-2000" and 2001
            // gives "2000-N". Negative points fall into "0-10".
            if (points <= 10)
            {
                return "0-10";
            }
            if (points <= 50)
            {
                return "11-50";
            }
            if (points <= 100)
            {
                return "51-100";
            }
            if (points <= 200)
            {
                return "101-200";
            }
            if (points <= 300)
            {
                return "201-300";
            }
            if (points <= 400)
            {
                return "301-400";
            }
            if (points <= 500)
            {
                return "401-500";
            }
            if (points <= 600)
            {
                return "501-600";
            }
            if (points <= 700)
            {
                return "601-700";
            }
            if (points <= 800)
            {
                return "701-800";
            }
            if (points <= 900)
            {
                return "801-900";
            }
            if (points <= 1000)
            {
                return "901-1000";
            }
            if (points <= 1100)
            {
                return "1001-1100";
            }
            if (points <= 1200)
            {
                return "1101-1200";
            }
            if (points <= 1300)
            {
                return "1201-1300";
            }
            if (points <= 1400)
            {
                return "1301-1400";
            }
            if (points <= 1500)
            {
                return "1401-1500";
            }
            // The steps of 100 stop at 1500; this bucket alone spans 500 points.
            if (points <= 2000)
            {
                return "1501-2000";
            }

            return "2000-N";
        }

        public static string GetLevelsRange(int levels)
        {
            // Only exactly zero gets "0"; negative counts pass the next check and give "1-5". For
            // example, 5 gives "1-5", 6 gives "6-10" and 251 gives "251-N".
            if (levels == 0)
            {
                return "0";
            }
            if (levels <= 5)
            {
                return "1-5";
            }
            if (levels <= 10)
            {
                return "6-10";
            }
            // Bucket widths grow with the count: 5, 5, then 10, 10, 20, 50, 50 and 100.
            if (levels <= 20)
            {
                return "11-20";
            }
            if (levels <= 30)
            {
                return "21-30";
            }
            if (levels <= 50)
            {
                return "31-50";
            }
            if (levels <= 100)
            {
                return "51-100";
            }
            if (levels <= 150)
            {
                return "101-150";
            }
            if (levels <= 250)
            {
                return "151-250";
            }

            return "251-N";
        }
    }
}

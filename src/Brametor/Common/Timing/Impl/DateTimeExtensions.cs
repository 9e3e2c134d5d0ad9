/*
 * Returns midnight of the week start on or before dt: a Wednesday with a Monday start steps back 2
 * days, and a Sunday steps back 6.
 */
using System;

namespace Brametor.Common.Timing.Impl
{
    public static class DateTimeExtensions
    {
        public static DateTime StartOfWeek(this DateTime dt, DayOfWeek startOfWeek)
        {
            int diff = dt.DayOfWeek - startOfWeek;
            if (diff < 0)
            {
                diff += 7;
            }
            
            return dt.AddDays(-1 * diff).Date;
        }
    }
}

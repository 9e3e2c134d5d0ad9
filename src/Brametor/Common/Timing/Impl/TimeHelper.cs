using Brametor.Common.Timing.API;
using UnityEngine;

namespace Brametor.Common.Timing.Impl
{
    /// <summary>
    /// Provides time conversions.
    /// </summary>
    public static class TimeHelper
    {
        #region Members
        public const float MillisecondsSecond = 1000f;
        public const float MillisecondsMinute = 60000f;
        public const float MillisecondsHour = 3600000f;
        public const float MillisecondsDay = 86400000f;
        public const float MillisecondsWeek = 604800000f;
        #endregion

        #region Methods
        /// <summary>
        /// Converts milliseconds to seconds.
        /// </summary>
        /// <returns>The milliseconds to seconds.</returns>
        /// <param name="milliseconds">Milliseconds.</param>
        public static float MillisecondsToSeconds(double milliseconds)
        {
            // Narrowing to float loses precision for large values; a float holds exact integers
            // only up to 2^24, about 16.7 million ms, or about 4.6 hours.
            return MillisecondsToSeconds((float)milliseconds);
        }

        /// <summary>
        /// Converts milliseconds to seconds.
        /// </summary>
        /// <returns>The milliseconds to seconds.</returns>
        /// <param name="milliseconds">Milliseconds.</param>
        public static float MillisecondsToSeconds(float milliseconds)
        {
            return milliseconds / MillisecondsSecond;
        }

        /// <summary>
        /// Converts seconds to milliseconds.
        /// </summary>
        public static float SecondsToMilliseconds(int seconds)
        {
            // The result is float, so it is exact only up to 2^24 ms; past that it rounds.
            return seconds * MillisecondsSecond;
        }

        /// <summary>
        /// Converts minutes to seconds.
        /// </summary>
        public static float MinutesToSeconds(int minutes)
        {
            return minutes * 60f;
        }

        public static float MinutesToMilliseconds(int minutes)
        {
            return minutes * MillisecondsMinute;
        }
        #endregion
    }
}

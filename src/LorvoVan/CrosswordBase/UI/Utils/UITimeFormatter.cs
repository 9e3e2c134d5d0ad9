/*
 * Formats a TimeSpan as a game clock. The hours field appears only when Hours is above zero, and
 * minutes and seconds are zero-padded to two digits. For example, 1h 5m 3s gives "1:05:03" and 65
 * seconds gives "01:05".
 */
using System;

namespace LorvoVan.CrosswordBase.UI.Utils {

    public static class UITimeFormatter {

        public static string Format(TimeSpan t) {

            if (t.Hours > 0) {
                return string.Format("{0}:{1}:{2}", t.Hours.ToString("D1"), t.Minutes.ToString("D2"), t.Seconds.ToString("D2"));
            }

            return string.Format("{0}:{1}", t.Minutes.ToString("D2"), t.Seconds.ToString("D2"));
        }
    }
}

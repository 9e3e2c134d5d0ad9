/*
 * Lists the time units minute, hour and day, from smallest up.
 */
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Scenes {
    enum TimeUnity {
        Minute,
        Hour,
        Day
    }
}

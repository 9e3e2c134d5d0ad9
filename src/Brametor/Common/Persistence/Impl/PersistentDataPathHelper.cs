using UnityEngine;

namespace Brametor.Common.Persistence.Impl
{
    /// <summary>
    /// Where the app keeps its files: Application.persistentDataPath.
    /// </summary>
    public static class PersistentDataPathHelper
    {
        public static string persistentDataPath
        {
            get { return Application.persistentDataPath; }
        }
    }
}

using System.Collections.Generic;

namespace Brametor.Common.Utils
{
    public static class ListExtensions
    {
        /// <summary>
        /// Shuffles the list in place.
        /// </summary>
        public static void Shuffle<T>(this IList<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = UnityEngine.Random.Range(0, i + 1);
                T item = list[i];
                list[i] = list[j];
                list[j] = item;
            }
        }

        /// <summary>
        /// The items joined for a ToString; "null" for no list.
        /// </summary>
        public static string Print<T>(this IEnumerable<T> items)
        {
            return items == null ? "null" : "[" + string.Join(", ", items) + "]";
        }
    }
}

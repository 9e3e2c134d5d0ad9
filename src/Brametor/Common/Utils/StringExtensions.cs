/*
 * String case conversions: lowering the first character, and turning capitals into lowercase words
 * separated by underscores, both culture-invariant.
 */
using System.Text;

namespace Brametor.Common.Utils
{
    public static class StringExtensions
    {
        /// <summary>
        /// "Menu" becomes "menu".
        /// </summary>
        public static string FirstCharacterToLower(this string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            // Only the first character changes, so "ABC" becomes "aBC".
            return char.ToLowerInvariant(text[0]) + text.Substring(1);
        }

        /// <summary>
        /// "LevelId" and "levelId" become "level_id". A null text throws.
        /// </summary>
        public static string PascalCaseOrCamelCaseToLowerSnakeCase(this string text)
        {
            var result = new StringBuilder(text.Length + 4);
            for (int i = 0; i < text.Length; i++)
            {
                // Every capital after the first character starts a new word, so a run of capitals
                // splits letter by letter: "URLPath" becomes "u_r_l_path".
                if (char.IsUpper(text[i]) && i > 0)
                    result.Append('_');
                result.Append(char.ToLowerInvariant(text[i]));
            }
            return result.ToString();
        }
    }
}

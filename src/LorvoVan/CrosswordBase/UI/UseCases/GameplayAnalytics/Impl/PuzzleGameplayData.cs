/*
 * Keeps the aid-use counters for each puzzle as JSON in player preferences, under a key built from
 * the puzzle id. Load falls back to an empty JSON object when nothing is stored, so a puzzle seen
 * for the first time starts with every counter at zero. Load also sets puzzle_id, which Save needs
 * so that it writes back under the same key.
 */
using System;
using System.Text;
using Brametor.Common.Utils;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.UseCases.GameplayAnalytics.Impl
{
    /// <summary>
    /// JsonUtility maps public fields by name, so renaming a field drops the value already stored
    /// under its old name.
    /// </summary>
    [Serializable]
    public class PuzzleGameplayData
    {
        public string puzzle_id;

        public int lookup_uses;
        public int r_letter_uses;
        public int r_word_uses;
        public int r_all_uses;
        public int clear_errors_uses;
    }

    public static class PuzzleGameplayDataManager
    {
        public static PuzzleGameplayData Load(string puzzleId)
        {
            string KEY = MakePlayerPrefsKey(puzzleId);

            string json = PlayerPrefsHelper.GetString(KEY);
            if (string.IsNullOrEmpty(json))
            {
                json = "{}";
            }

            // For "{}" every counter is zero and puzzle_id is filled in on the next line.
            PuzzleGameplayData data = JsonUtility.FromJson<PuzzleGameplayData>(json);
            data.puzzle_id = puzzleId;
            return data;
        }

        public static void Save(PuzzleGameplayData puzzleGameData)
        {
            string KEY = MakePlayerPrefsKey(puzzleGameData.puzzle_id);
            string json = JsonUtility.ToJson(puzzleGameData);
            PlayerPrefsHelper.SetString(KEY, json);
        }

        private static string MakePlayerPrefsKey(string puzzleId)
        {
            return string.Format("PuzzleGameplayData.{0}", puzzleId);
        }
    }
}

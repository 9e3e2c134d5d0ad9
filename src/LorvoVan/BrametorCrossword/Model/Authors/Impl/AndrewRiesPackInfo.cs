/*
 * Author descriptor that claims any pack id containing its author token. It reports two exact ids
 * as medium and everything else as easy, and gives every pack a square 15x15 grid. A separate
 * static lookup maps ten short puzzle ids to fixed titles. Matches uses a substring test, while
 * the difficulty and title checks compare whole ids. An id that matches but carries a different
 * prefix therefore still gets easy difficulty.
 */
using System;
using LorvoVan.CrosswordBase.Model.Authors.API;
using LorvoVan.CrosswordBase.Model.Packs.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.BrametorCrossword.Model.Authors.Impl
{
    public class AndrewRiesPackInfo : IPackAuthorInfo
    {
        public AndrewRiesPackInfo()
        {

        }

        public bool Matches(string packId)
        {
            // Null is rejected before Contains is reached. Any id holding the token anywhere
            // matches.
            return packId != null && packId.Contains("alexmorgan");
        }

        public string GetPackDifficulty(string packId)
        {
            // These are exact, case-sensitive comparisons against full ids. Only the two listed
            // ids are medium; every other id, null included, falls through to easy.
            bool isMediumAndrewRiesPack = string.Equals(packId, "mobi.lorvovan.crossword.en.us.alexmorgan.pack4") || 
                                          string.Equals(packId, "mobi.lorvovan.crossword.en.us.alexmorgan.pack5");

            return isMediumAndrewRiesPack ? PackDifficultyConstants.Medium : PackDifficultyConstants.Easy;
        }

        public string GetPackShape(string packId)
        {
            // Constant for every id, whether or not Matches accepted it.
            return "square";
        }

        public string GetPackSize(string packId)
        {
            return "15x15";
        }

        /// <summary>
        /// Returns null for any id not in the list. The ids listed here carry no
        /// "mobi.lorvovan.crossword." prefix, unlike the pack ids, and only pack1 puzzles 0001
        /// to 0010 have titles.
        /// </summary>
        public static string GetAndrewRiesPuzzleTitle(string puzzleId)
        {
            // Starts as null so that an unmatched id returns null. The chain stops at the first
            // equal id.
            string puzzleTitle = null;
            if (String.Equals(puzzleId, "en.us.alexmorgan.pack1.0001")) {
                puzzleTitle = "Doubly Impressive";
            } else if (String.Equals(puzzleId, "en.us.alexmorgan.pack1.0002")) {
                puzzleTitle = "Hit the Road";
            } else if (String.Equals(puzzleId, "en.us.alexmorgan.pack1.0003")) {
                puzzleTitle = "Out with the Old, In with the New";
            } else if (String.Equals(puzzleId, "en.us.alexmorgan.pack1.0004")) {
                puzzleTitle = "C+ Repetition";
            } else if (String.Equals(puzzleId, "en.us.alexmorgan.pack1.0005")) {
                puzzleTitle = "Vowel to Change";
            } else if (String.Equals(puzzleId, "en.us.alexmorgan.pack1.0006")) {
                puzzleTitle = "Proper Placement";
            } else if (String.Equals(puzzleId, "en.us.alexmorgan.pack1.0007")) {
                puzzleTitle = "Fly Boys";
            } else if (String.Equals(puzzleId, "en.us.alexmorgan.pack1.0008")) {
                puzzleTitle = "Consoling Words";
            } else if (String.Equals(puzzleId, "en.us.alexmorgan.pack1.0009")) {
                puzzleTitle = "Doesn\'t Sound Right";
            } else if (String.Equals(puzzleId, "en.us.alexmorgan.pack1.0010")) {
                puzzleTitle = "Color TV";
            } 
            return puzzleTitle;
        }
    }
}

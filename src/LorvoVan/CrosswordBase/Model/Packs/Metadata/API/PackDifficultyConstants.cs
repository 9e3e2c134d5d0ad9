namespace LorvoVan.CrosswordBase.Model.Packs.Metadata.API
{
    /// <summary>
    /// Difficulty values, shown as text.
    /// </summary>
    public static class PackDifficultyConstants
    {
        public const string Easy = "Easy";
        public const string Medium = "Medium";
        public const string Hard = "Hard";
        public const string VeryHard = "Very Hard";
    }
}

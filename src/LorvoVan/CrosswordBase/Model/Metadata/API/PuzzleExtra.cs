namespace LorvoVan.CrosswordBase.Model.Metadata.API
{
    /// <summary>
    /// Display extras of a puzzle, copied from its pack.
    /// </summary>
    public class PuzzleExtra
    {
        public string Shape { get; set; }

        public override string ToString()
        {
            return string.Format("[PuzzleExtra: Shape={0}]", Shape);
        }
    }
}

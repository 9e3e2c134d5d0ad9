namespace LorvoVan.CrosswordBase.Model.Downloaders.AWS.Impl
{
    /// <summary>
    /// Where the packs are: the bucket and the game's folder in it, live or, in test mode, staging.
    /// </summary>
    public class DownloadPackSetup
    {
        public bool TestMode { get; set; }
        public string BucketName { get; set; }
        public string GameFolderName { get; set; }
    }
}

/*
 * Pack downloader that reuses AWSS3PacksDownloader with the S3 client it is given. It supplies
 * only the DownloadPackSetup: test mode off, a fixed bucket and the crossword game folder.
 */
using Amazon.S3;
using LorvoVan.CrosswordBase.Model.Downloaders.AWS.Impl;
using LorvoVan.CrosswordBase.Model.Downloaders.Impl.AWS.Commands;

namespace LorvoVan.BrametorCrossword.Model.Downloaders.Impl
{
    public class BrametorCrosswordAWSS3PacksDownloader : AWSS3PacksDownloader
    {
        public BrametorCrosswordAWSS3PacksDownloader(IAmazonS3 awsS3Client) : base(awsS3Client)
        {
                
        }

        protected override DownloadPackSetup DownloadPackSetup
        {
            get
            {
                // A new setup object is built on every read of the property, so no caller can
                // change a shared instance.
                return new DownloadPackSetup
                {
                    TestMode = false,
                    BucketName = "files.puzzlegames.example",
                    GameFolderName = "crossword"
                };
            }
        }
    }
}

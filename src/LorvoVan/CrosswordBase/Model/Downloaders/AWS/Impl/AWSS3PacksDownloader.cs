/*
 * Builds each S3 key from the subclass's DownloadPackSetup, fetches the object asynchronously, and
 * parses its JSON text with JsonUtility into serialization types that ToAPI converts.
 * DownloadPacks recurses: each pack's success callback starts the next request, adding to one
 * shared list until the index reaches the count. Transport and parse errors are logged and turned
 * into the error callback, while the success callback runs outside that try, so exceptions it
 * throws are not caught there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using LorvoVan.CrosswordBase.Model.Downloaders.API;
using LorvoVan.CrosswordBase.Model.Downloaders.Impl.Serialization;
using LorvoVan.CrosswordBase.Model.Packs.API;
using LorvoVan.CrosswordBase.Model.Packs.Index.API;
using LorvoVan.CrosswordBase.Model.Packs.Index.Impl;
using UnityEngine;

namespace LorvoVan.CrosswordBase.Model.Downloaders.AWS.Impl
{
    /// <summary>
    /// Reads the pack index and the packs from S3, under
    /// "&lt;game folder&gt;/&lt;live|staging&gt;/packs/" in the setup's bucket: "index.json" and
    /// "&lt;pack id&gt;.json". Packs are requested one after another; any failure ends in the error
    /// callback.
    /// </summary>
    public abstract class AWSS3PacksDownloader : IPacksDownloader
    {
        private readonly IAmazonS3 s3Client;

        protected AWSS3PacksDownloader(IAmazonS3 s3Client)
        {
            // A missing client fails at construction rather than on the first download.
            if (s3Client == null)
                throw new ArgumentNullException("s3Client");
            this.s3Client = s3Client;
        }

        protected abstract DownloadPackSetup DownloadPackSetup { get; }

        public void GetPackIndex(Action<IPackIndex> successAction, Action errorAction)
        {
            Download("index.json", json => JsonUtility.FromJson<JsonPackIndex>(json).ToAPI(), successAction, errorAction);
        }

        public void DownloadPacks(IList<string> packsIds, Action<IList<IPack>> successAction, Action errorAction)
        {
            DownloadPack(packsIds, 0, new List<IPack>(), successAction, errorAction);
        }

        private void DownloadPack(IList<string> packsIds, int index, List<IPack> packs, Action<IList<IPack>> successAction, Action errorAction)
        {
            // An empty id list reaches this at once and succeeds with an empty list.
            if (index == packsIds.Count)
            {
                successAction.InvokeSafely(packs);
                return;
            }
            Download(packsIds[index] + ".json", json => JsonUtility.FromJson<JsonPack>(json).ToAPI(), pack =>
            {
                packs.Add(pack);
                DownloadPack(packsIds, index + 1, packs, successAction, errorAction);
            }, errorAction);
        }

        private void Download<T>(string fileName, Func<string, T> parse, Action<T> onParsed, Action errorAction)
        {
            // The setup is read on every request. For example, folder "crossword" with TestMode
            // false and file "index.json" gives the key "crossword/live/packs/index.json".
            var setup = DownloadPackSetup;
            var request = new GetObjectRequest
            {
                BucketName = setup.BucketName,
                Key = string.Format("{0}/{1}/packs/{2}", setup.GameFolderName, setup.TestMode ? "staging" : "live", fileName)
            };
            s3Client.GetObjectAsync(request, result =>
            {
                T parsed;
                try
                {
                    // A failed request is rethrown so that it takes the same log-and-error path as
                    // a parse failure.
                    if (result.Exception != null)
                        throw result.Exception;
                    using (var reader = new StreamReader(result.Response.ResponseStream))
                        parsed = parse(reader.ReadToEnd());
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    errorAction.InvokeSafely();
                    return;
                }
                // This runs outside the try, so a failure further on, such as in the next pack's
                // request, is not reported as an error for this file.
                onParsed(parsed);
            });
        }
    }
}

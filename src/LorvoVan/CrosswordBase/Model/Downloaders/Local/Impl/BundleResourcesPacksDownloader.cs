/*
 * Serves the pack index and packs from JSON text assets in Unity Resources, at Packs/index and
 * Packs/ followed by the pack id. The index is loaded, parsed and reported through the callbacks
 * before GetPackIndex returns. Packs are read in an enumerator handed to a Task, after a
 * two-second wait. Missing or unparsable packs are skipped, so a request can succeed with only
 * some ids, which a caller comparing counts, as PacksDownloaderProxy does, can detect.
 */
using System;
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Downloaders.API;
using LorvoVan.CrosswordBase.Model.Downloaders.Impl.Serialization;
using LorvoVan.CrosswordBase.Model.Packs.API;
using LorvoVan.CrosswordBase.Model.Packs.Impl;
using LorvoVan.CrosswordBase.Model.Packs.Index.API;
using LorvoVan.CrosswordBase.Model.Packs.Index.Impl;
using UnityEngine;
using System.Collections;

namespace LorvoVan.CrosswordBase.Model.Downloaders.Local.Impl
{
    public class BundleResourcesPacksDownloader : IPacksDownloader
    {
        public BundleResourcesPacksDownloader()
        {
        }

        #region IPacksDownloader implementation

        /// <summary>
        /// errorAction runs when the asset is missing or empty or when deserialization returns
        /// null.
        /// </summary>
        public void GetPackIndex(Action<IPackIndex> successAction, Action errorAction)
        {
            IPackIndex packIndex = null;
            string jsonContents = LoadPackIndexJsonContents();
            if (!string.IsNullOrEmpty(jsonContents))
            {
                packIndex = DeserializePackIndex(jsonContents);
            }

            if (packIndex != null)
            {
                successAction.InvokeSafely(packIndex);
            }
            else
            {
                errorAction.InvokeSafely();
            }
        }

        public void DownloadPacks(IList<string> packsIds, Action<IList<IPack>> successAction, Action errorAction)
        {
            // The body is an enumerator, wrapped in a Task with the flag true instead of being run
            // in this method.
            new Task(PerformDownloadPacks(packsIds, successAction, errorAction), true);
        }

        #endregion

        private IEnumerator PerformDownloadPacks(IList<string> packsIds, Action<IList<IPack>> successAction, Action errorAction)
        {
            // Waits two seconds of scaled game time before any asset is read.
            yield return new WaitForSeconds(2);

            List<IPack> packs = new List<IPack>();
            foreach (var packId in packsIds)
            {
                string jsonContents = LoadPackJsonContents(packId);
                if (!string.IsNullOrEmpty(jsonContents))
                {
                    IPack pack = DeserializePack(jsonContents);
                    if (pack != null)
                    {
                        packs.Add(pack);
                    }
                }
            }

            // Success needs at least one pack; an empty id list or all ids missing calls
            // errorAction.
            if (packs.Count > 0)
            {
                successAction.InvokeSafely(packs);
            }
            else
            {
                errorAction.InvokeSafely();
            }
        }

        private static string LoadPackIndexJsonContents()
        {
            TextAsset textAsset = Resources.Load<TextAsset>("Packs/index");
            return textAsset != null ? textAsset.text : null;
        }

        private static IPackIndex DeserializePackIndex(string jsonData)
        {
            // Callers already skip empty text, so this default applies only to other calls; "{}"
            // parses into an object with default fields.
            if (string.IsNullOrEmpty(jsonData))
            {
                jsonData = "{}";
            }

            JsonPackIndex jsonPackIndex = JsonUtility.FromJson<JsonPackIndex>(jsonData);
            return jsonPackIndex.ToAPI();
        }

        private static string LoadPackJsonContents(string packId)
        {
            // packId is used directly as the asset path under Packs; Resources.Load returns null
            // when no TextAsset exists there.
            TextAsset textAsset = Resources.Load<TextAsset>("Packs/" + packId);
            return textAsset != null ? textAsset.text : null;
        }

        private static IPack DeserializePack(string jsonData)
        {
            if (string.IsNullOrEmpty(jsonData))
            {
                jsonData = "{}";
            }

            JsonPack jsonPack = JsonUtility.FromJson<JsonPack>(jsonData);
            return jsonPack.ToAPI();
        }
    }
}

/*
 * Loads and saves one pack's metadata as a JSON file. The text is decoded into a Hashtable and
 * handed to a PackMetadataSerializer, which uses a nested CrosswordPuzzleMetadataSerializer for
 * each puzzle in the pack.
 */
using System;
using System.Collections;
using Brametor.Common.Persistence.API;
using Brametor.Common.Vendor.JSON;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;
using LorvoVan.CrosswordBase.Storage.API;
using LorvoVan.CrosswordBase.Storage.Serialization.API;
using LorvoVan.CrosswordBase.Storage.Serialization.Impl;

namespace LorvoVan.CrosswordBase.Storage.Impl
{
    /// <summary>
    /// Stores each pack's metadata as JSON in its own file named after the pack id.
    /// </summary>
    public class PackMetadataStorage : IPackMetadataStorage
    {
        private readonly ITextFileManager textFileManager;

        private readonly IPackMetadataSerializer serializer;

        public PackMetadataStorage(ITextFileManager textFileManager)
        {
            if (textFileManager == null)
            {
                throw new ArgumentNullException("textFileManager");
            }

            this.textFileManager = textFileManager;
            // The serializers are built here rather than injected, so every instance reads and
            // writes the same format.
            this.serializer = new PackMetadataSerializer(new CrosswordPuzzleMetadataSerializer());
        }

        public IPackMetadata Load(string packId)
        {
            // Load returns null when the file is empty, missing or not JSON.
            var hashtable = JSON.JsonDecode(textFileManager.ReadStringFromFile(GetFilepath(packId))) as Hashtable;
            // Any decoded value that is not a JSON object gives null without reaching the
            // serializer.
            return hashtable == null ? null : serializer.Deserialize(hashtable);
        }

        public void Save(IPackMetadata packMetadata)
        {
            // The file name comes from PackId, so a Load with that same id reads this file back.
            textFileManager.WriteStringToFile(JSON.JsonEncode(serializer.Serialize(packMetadata)), GetFilepath(packMetadata.PackId));
        }

        private string GetFilepath(string packId)
        {
            // For pack id "p1" the relative path is "Mutable/PackMetadatas/p1.txt".
            return textFileManager.MakeFilepath("Mutable/PackMetadatas/" + packId + ".txt");
        }
    }
}

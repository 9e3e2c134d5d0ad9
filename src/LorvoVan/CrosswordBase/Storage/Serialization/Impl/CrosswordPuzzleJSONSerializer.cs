/*
 * Adds the JSON text step around an injected puzzle serializer: Serialize encodes the inner
 * Hashtable, and Deserialize decodes the text and passes on only a JSON object.
 */
using System.Collections;
using Brametor.Common.Vendor.JSON;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Storage.Serialization.API;

namespace LorvoVan.CrosswordBase.Storage.Serialization.Impl
{
    /// <summary>
    /// A puzzle as JSON text. Text that is not a JSON object gives null.
    /// </summary>
    public class CrosswordPuzzleJSONSerializer
    {
        private readonly ICrosswordPuzzleSerializer serializer;

        public CrosswordPuzzleJSONSerializer(ICrosswordPuzzleSerializer serializer)
        {
            this.serializer = serializer;
        }

        public string Serialize(ICrosswordPuzzle puzzle)
        {
            // The output keys are whatever the inner serializer writes.
            return JSON.JsonEncode(serializer.Serialize(puzzle));
        }

        public ICrosswordPuzzle Deserialize(string puzzleData)
        {
            // A JSON array or a plain value fails the as-cast and gives null.
            var hashtable = JSON.JsonDecode(puzzleData) as Hashtable;
            return hashtable == null ? null : serializer.Deserialize(hashtable);
        }
    }
}

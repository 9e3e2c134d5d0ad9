/*
 * Pairs a puzzle's game intent with the metadata of the pack it belongs to. The base constructor
 * runs first, then the pack metadata is required to be non-null, so an intent can never exist
 * without its pack.
 */
using System;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Model.Metadata.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Controller.Impl
{
    public class PackGameIntent : GameIntent, IPackGameIntent
    {
        public IPackMetadata PackMetadata { get; private set; }

        public PackGameIntent(IPackMetadata packMetadata, ICrosswordPuzzleMetadata puzzleMetadata, 
            bool scorable, bool playable) : base(puzzleMetadata, scorable, playable)
        {
            if (packMetadata == null)
            {
                throw new ArgumentNullException("packMetadata");
            }
            PackMetadata = packMetadata;
        }

        public override string ToString()
        {
            // Appends this type's fields to the base class's string, so the output shows both the
            // base values and the pack metadata.
            return base.ToString() + string.Format("[PackGameIntent: PackMetadata={0}]", PackMetadata);
        }
    }
}

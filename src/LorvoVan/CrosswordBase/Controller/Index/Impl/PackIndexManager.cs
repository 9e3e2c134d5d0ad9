/*
 * Keeps a list of pack records in a JSON file and adds to it without duplicates. The index is
 * never cached: every read of Index loads and parses the file again, and every write serialises
 * the whole index and overwrites the file. Parse or serialise failures are logged and fall back to
 * an empty index, so a damaged file behaves as an empty one.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Brametor.Common.Persistence.API;
using Brametor.Common.Persistence.Impl;

using LorvoVan.CrosswordBase.Model.Packs.Index.API;
using LorvoVan.CrosswordBase.Model.Packs.Index.Impl;

using LorvoVan.CrosswordBase.Controller.Index.API;

namespace LorvoVan.CrosswordBase.Controller.Index.Impl
{
    public class PackIndexManager : IPackIndexManager
    {
        private readonly ITextFileManager textFileManager;

        private readonly object _syncRoot = new object();

        public PackIndexManager( ITextFileManager textFileManager )
        {
            this.textFileManager = textFileManager;
        }

        /// <summary>
        /// Each call returns a newly parsed copy, so changes made to it are not saved; use
        /// AddToIndex.
        /// </summary>
        public IPackIndex Index { get { return PackIndex; } }

        public void AddToIndex(IPackInfo packInfo)
        {
            this.AddToIndex( new List< IPackInfo >() { packInfo } );
        }

        public void AddToIndex(IList< IPackInfo > packInfos)
        {
            // The read, merge and write run as one step under the lock, so two callers on this
            // instance cannot overwrite each other's additions.
            lock ( _syncRoot )
            {
                var packIndex = PackIndex;
                foreach( var newInfo in packInfos )
                {
                    // Null records are skipped; duplicates are judged by the list's Contains,
                    // which relies on the pack records' equality.
                    if ( ( newInfo != null ) && ( !packIndex.Packs.Contains( newInfo ) ) )
                    {
                        packIndex.Packs.Add( newInfo );
                    }
                }
                PackIndex = packIndex;
            }
        }

        private IPackIndex PackIndex
        {
            get
            {
                var jsonData = textFileManager.ReadStringFromFile( packIndexFilepath );
                return Deserialize( jsonData );
            }

            set
            {
                var jsonData = Serialize( value );
                textFileManager.WriteStringToFile( jsonData, packIndexFilepath );
            }
        }

        private static IPackIndex Deserialize( string jsonData )
        {
            try
            {
                // A missing or empty file is parsed as an empty JSON object, giving an index with
                // default contents.
                if ( String.IsNullOrEmpty( jsonData ) )
                {
                    jsonData = "{}";
                }
                var jsonPackIndex = JsonUtility.FromJson< JsonPackIndex >( jsonData );
                return jsonPackIndex.ToAPI();
            }
            catch ( Exception x )
            {
                Debug.LogException( x );
            }
            // Reached only after an exception, so callers always receive an index object and never
            // null.
            return new PackIndex();
        }

        private static string Serialize( IPackIndex packIndex )
        {
            try
            {
                // A null index is written as an empty one rather than failing.
                if ( packIndex == null )
                {
                    packIndex = new PackIndex();
                }
                var jsonPackIndex = JsonPackIndex.FromAPI(packIndex);
                return JsonUtility.ToJson( jsonPackIndex );
            }
            catch ( Exception x )
            {
                Debug.LogException( x );
            }
            return "{}";
        }

        /// <summary>
        /// Built on every access, so the file manager decides the base folder for the relative
        /// path.
        /// </summary>
        private string packIndexFilepath { get { return this.textFileManager.MakeFilepath( "Mutable/packIndex.json" ); } }
    }
}

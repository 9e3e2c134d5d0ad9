/*
 * Builds paths inside Unity's temporary cache folder from a relative file or folder name.
 */
using System;
using System.IO;
using UnityEngine;

namespace Brametor.Common.Persistence.Impl
{
    public static class FileManager
    {
        public static string MakeTemporaryFilePath(string fileOrFolderName)
        {
            if (fileOrFolderName == null)
                throw new ArgumentNullException();

            // A leading slash is dropped because Path.Combine returns a rooted second argument on
            // its own, so "/a.txt" would ignore the cache folder.
            if (fileOrFolderName.StartsWith("/"))
                fileOrFolderName = fileOrFolderName.Substring(1);
            
            return Path.Combine(Application.temporaryCachePath, fileOrFolderName);
        }
    }
}

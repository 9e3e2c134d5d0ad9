/*
 * Text file access in which every read, write and delete takes the same per-instance lock, so
 * calls on one instance never overlap. Every I/O exception is logged through Debug.LogException
 * and not thrown. Callers learn of a failure only from return values: ReadStringFromFile returns
 * null, while writes and deletes fail quietly apart from the log. MakeFilepath turns a relative
 * name into a path under the persistent data folder for use with these methods.
 */
using Brametor.Common.Persistence.API;
using System;
using System.IO;
using UnityEngine;

namespace Brametor.Common.Persistence.Impl
{
    public class TextFileManager : ITextFileManager
    {
        private readonly object _syncRoot = new object();

        public void WriteStringToFile(string content, string path)
        {
            lock (_syncRoot)
            {
                try
                {
                    var fileInfo = new FileInfo(path);
                    // Creates the whole parent folder chain first, doing nothing if it already
                    // exists, so writing to a new nested path works.
                    fileInfo.Directory.Create();
                    // Replaces any existing file content instead of appending to it.
                    File.WriteAllText(fileInfo.FullName, content);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        public string ReadStringFromFile(string path)
        {
            lock (_syncRoot)
            {
                try
                {
                    if (File.Exists(path))
                        return File.ReadAllText(path);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                // Null covers both a missing file and a read that threw, so callers can't tell the
                // two apart.
                return null;
            }
        }

        public void DeleteFile(string path)
        {
            lock (_syncRoot)
            {
                try
                {
                    if (File.Exists(path))
                        File.Delete(path);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        public void DeleteFolder(string folderPath)
        {
            lock (_syncRoot)
            {
                try
                {
                    if (Directory.Exists(folderPath))
                        Directory.Delete(folderPath, true);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        public string MakeFilepath(string fileOrFolderName)
        {
            if (fileOrFolderName == null)
                throw new ArgumentNullException();

            // Same rule as the temporary-path helper: a leading slash would make Path.Combine drop
            // the base folder.
            if (fileOrFolderName.StartsWith("/"))
                fileOrFolderName = fileOrFolderName.Substring(1);
            
            return Path.Combine(PersistentDataPathHelper.persistentDataPath, fileOrFolderName);
        }
    }
}

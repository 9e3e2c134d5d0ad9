/*
 * Reads, writes and deletes text files and folders by path; MakeFilepath builds a path from a file
 * or folder name.
 */
namespace Brametor.Common.Persistence.API
{
    public interface ITextFileManager
    {
        void WriteStringToFile(string content, string path);
        string ReadStringFromFile(string path);

        void DeleteFile(string path);
        void DeleteFolder(string folderPath);

        string MakeFilepath(string fileOrFolderName);
    }
}

/*
 * Declares Start, Stop and Restart, with no query for whether it is running.
 */
namespace LorvoVan.CrosswordBase.Controller.Managers.API
{
    public interface ITimedManager
    {
        void Start();
        void Stop();
        void Restart();
    }
}

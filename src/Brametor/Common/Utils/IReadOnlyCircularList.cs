/*
 * Reads the current int value and advances to the next one.
 */
namespace Brametor.Common.Utils
{
    public interface IReadOnlyCircularList
    {
        int GetCurrentValue();
        void SetNextValue();
    }
 
}

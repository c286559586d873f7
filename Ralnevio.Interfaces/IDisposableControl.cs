/*
 * Lets callers read, but not set, whether an object is disposing.
 */
namespace Ralnevio.Interfaces
{
    public interface IDisposableControl
    {
        bool IsDisposing { get; }
    }
}

/*
 * Lets a connection be shut down by whoever holds it.
 */
namespace LanvoTia
{
    public interface IClientSocket
    {
        void Shutdown();
    }
}

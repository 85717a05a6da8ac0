/*
 * A per-connection handler, bound to its socket by Initialize and then given data and told of
 * closing.
 */
using System.Windows.Forms;

namespace LanvoTia
{
    public interface IProtocol
    {
        void Initialize(IClientSocket clientSocket);
        void SendTCPData(string data, string appName);
        void ConnectionClosed();
    }
}

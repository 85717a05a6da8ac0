/*
 * Contract for the object that listens on a host and port, makes a protocol for each connection,
 * and holds the trace document.
 */
using System.Windows.Forms;

namespace LanvoTia
{
    public interface ITraceHost
    {
        IProtocol CreateProtocol();
        void Start();
        TraceDocument Document { get; }
        void Stop();
        void AddMenuItem(ToolStripMenuItem menuItem);
        bool IsListening { get; }
        string Host { get; }
        void Clear();
        void Save();
        string Port { get; }
        void AddBytes(long bytes);
    }
}

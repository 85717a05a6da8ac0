/*
 * Thread facts that ThreadMonitor stores and prints in its reports.
 */
using System.Threading;

namespace LanvoTia
{
    interface IServerThread
    {
        Thread Thread { get; }
        string AliveText { get; }
        string Name { get; }
        string Background { get; }
        long Bytes { get; }
    }
}

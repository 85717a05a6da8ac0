namespace LanvoTia
{
    /// <summary>
    /// Used by Receiver to create a fresh protocol for every connection.
    /// </summary>
    public interface IProtocolFactory
    {
        IProtocol CreateProtocol();
    }
}

namespace LanvoTia
{
    /// <summary>
    /// Used by ConnectionServer to create a fresh protocol for every connection.
    /// </summary>
    public interface IProtocolFactory
    {
        IProtocol CreateProtocol();
    }
}

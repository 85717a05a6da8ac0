namespace LanvoTia
{
	/// <summary>
	/// The document ITraceHost and ITraceView name; nothing implements either.
	/// </summary>
	public class TraceDocument
	{
	}
}

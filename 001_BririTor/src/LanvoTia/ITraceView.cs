/*
 * Contract for a view that shows a trace document's text, with line and byte counts.
 */
namespace LanvoTia
{
    public interface ITraceView
    {
        string GetText();
        void SetActive(bool active);
        void Clear();
        int LineCount { get; }
        void AddBytes(long bytes);
        TraceDocument Document { get; }
    }
}

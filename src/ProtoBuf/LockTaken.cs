namespace ProtoBuf
{
    /// <summary>
    /// Units take the values 0 to 5 in declaration order. MinMax is fixed at 15 and must stay
    /// distinct from them.
    /// </summary>
    enum TimeSpanScale
    {
        Days,
        Hours,
        Minutes,
        Seconds,
        Milliseconds,
        Ticks,
        MinMax = 15,
    }
}
namespace ProtoBuf.Meta
{
    /// <summary>
    /// Handles a lock-contention notification
    /// </summary>
    public delegate void LockContentedEventHandler(object sender, LockContentedEventArgs args);

    /// <summary>
    /// Raised when a type is being processed
    /// </summary>
    public delegate void TypeFormatEventHandler(object sender, TypeFormatEventArgs args);
}

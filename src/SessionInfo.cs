/*
 * Tracks one connection's identity, start time and byte counters, with Duration recomputed from
 * the local clock.
 */
namespace Server.Modern;

using System;

public class SessionInfo
{
    public string ConnectionId { get; set; }
    public string TargetId { get; set; }
    public DateTime StartTime { get; set; }
    public TimeSpan Duration => DateTime.Now - StartTime;
    public long BytesSent { get; set; }
    public long BytesReceived { get; set; }
}

/*
 * Holds one sync log entry: four GUID identifiers, start and finish times, and source and reason
 * text.
 */
using System;

namespace com.cynotec.OBDNow
{
    class SyncLog
    {
        public Guid EntryId { get; set; }
        public Guid ParentId { get; set; }
        public Guid OwnerId { get; set; }
        public Guid TargetId { get; set; }
        public DateTime StartedAt { get; set; }
        public DateTime FinishedAt { get; set; }
        public string Source { get; set; }
        public string Reason { get; set; }
    }
}

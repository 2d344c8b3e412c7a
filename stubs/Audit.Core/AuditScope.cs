// Stand-in for Audit.NET's Audit.Core.AuditScope (the library is not served here).
// It has only the members the program calls: each scope writes its event (type, target as JSON,
// start and end times) as one line to the audit log when it is disposed.
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Audit.Core
{
    public sealed class AuditScope : IDisposable
    {
        private static readonly object LogLock = new object();
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { ReferenceHandler = ReferenceHandler.IgnoreCycles };

        public static string LogPath { get; set; } = Environment.GetEnvironmentVariable("AUDIT_LOG") ?? Path.Combine(AppContext.BaseDirectory, "audit.log");

        private readonly Func<object> _target;
        private readonly object _extraFields;
        private readonly DateTime _startDate = DateTime.Now;

        private AuditScope(string eventType, Func<object> target, object extra)
        {
            EventType = eventType;
            _target = target;
            _extraFields = extra;
        }

        public string EventType { get; }

        public static AuditScope Create(string eventType, Func<object> target, object extra = null)
        {
            return new AuditScope(eventType, target, extra);
        }

        public void Dispose()
        {
            var auditEvent = new
            {
                EventType,
                Target = _target?.Invoke(),
                ExtraFields = _extraFields,
                StartDate = _startDate,
                EndDate = DateTime.Now
            };
            string line = JsonSerializer.Serialize(auditEvent, JsonOptions);
            lock (LogLock)
            {
                File.AppendAllText(LogPath, line + Environment.NewLine);
            }
        }
    }
}

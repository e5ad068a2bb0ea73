/*
 * Appends exceptions to a plain-text error log inside the given folder, one timestamped entry per
 * call. A lock serializes writes from several threads, and IO and access failures are dropped so
 * that they are not thrown back to the caller.
 */
using System;
using System.IO;
using System.Text;
using Guard;
namespace Prisarix.ASU.AiBridge
{
    public sealed class BridgeErrorLog
    {
        public const string FileName = "evviVel.ASU.Bridge.errors.log";
        private readonly string _path;
        private readonly object _gate = new();
        public BridgeErrorLog(string folder)
        {
            ThrowIf.Argument.IsNull(folder);
            _path = Path.Combine(folder, FileName);
        }
        public void Write(Exception exception)
        {
            ThrowIf.Argument.IsNull(exception);
 // The "O" format gives a round-trip timestamp with its UTC offset. The exception's ToString text
 // includes its type, message and stack trace, so one entry can span several lines.
 var line = $"{DateTimeOffset.Now:O} {exception}{Environment.NewLine}";
            lock (_gate)
            {
                try
                {
                    File.AppendAllText(_path, line, new UTF8Encoding(encoderShouldEmitUTF8Identifier: false));
                }
                catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
                {
                }
            }
        }
    }
}

/*
 * Exception type for Word report failures, with the usual constructors: none, a message, a message
 * with an inner exception, and the serialization constructor.
 */
using System;

namespace Prisarix.ReportGenerator.Documents;

[System.Serializable]
public class MsWordReportException : Exception
{
    public MsWordReportException() { }
    public MsWordReportException(string message) : base(message) { }
    public MsWordReportException(string message, Exception inner) : base(message, inner) { }
    protected MsWordReportException(
      System.Runtime.Serialization.SerializationInfo info,
      System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    { }
}

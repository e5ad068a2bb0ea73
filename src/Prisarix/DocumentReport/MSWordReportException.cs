/*
 * Exception type with no members of its own; it only forwards the message, inner-exception and
 * serialization constructors to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Prisarix.DocumentReport
{
    [Serializable]
    public class MSWordReportException : Exception
    {
        public MSWordReportException()
        {
        }

        public MSWordReportException(string message) : base(message)
        {
        }

        public MSWordReportException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Lets [Serializable] instances be restored through formatter-based serialization.
        /// </summary>
        protected MSWordReportException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}

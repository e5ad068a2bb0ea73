/*
 * Event arguments that carry the ErrorInfo built when ExceptionLogger logs an exception.
 */
using System;
namespace Prisarix.Studio.Utils
{
    public class ErrorInfoArgs : EventArgs
    {
        public ErrorInfo ErrorInfo { get; set; }
        public ErrorInfoArgs(ErrorInfo errorInfo)
        {
            ErrorInfo = errorInfo;
        }
    }
}

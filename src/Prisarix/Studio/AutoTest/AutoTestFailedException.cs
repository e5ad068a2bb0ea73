/*
 * The exception thrown by the Assert helpers. It stores the expected and actual value texts beside
 * the message, and TestFailedMessage joins them into one report.
 */
using System;

namespace Prisarix.Studio.AutoTest
{
    public class AutoTestFailedException : Exception
    {
        public string Expected { get; }

        public string ButWas { get; }

        public AutoTestFailedException()
        {
        }

        public AutoTestFailedException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Uses an empty message, so TestFailedMessage starts directly with the "Expected:" line.
        /// </summary>
        public AutoTestFailedException(string expected, string butwas)
            : this(string.Empty, expected, butwas)
        {
        }

        public AutoTestFailedException(string message, string expected, string butwas)
            : base(message)
        {
            this.Expected = expected;
            this.ButWas = butwas;
        }

        public AutoTestFailedException(string message, Exception exception)
            : base(message, exception)
        {
        }

        /// <summary>
        /// For example, message "m", expected "3" and but-was "4" give "m\nExpected: 3\nBut was:
        /// 4". Constructors that take no expected or actual value leave both empty after their
        /// labels.
        /// </summary>
        public string TestFailedMessage
        {
            get
            {
                string s = Message;
                if (!string.IsNullOrEmpty(s))
                {
                    s += "\n";
                }
                else
                {
                    s = string.Empty;
                }

                s += @"Expected: " + this.Expected + "\nBut was: " + this.ButWas;
                return s;
            }
        }
    }
}

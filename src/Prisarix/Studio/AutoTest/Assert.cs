/*
 * Static assertion helpers for auto tests. Each check returns silently when its condition holds.
 * Otherwise it throws AutoTestFailedException with text for the expected and actual values, plus
 * an optional message. Message adds a TestMessage to the item registered by SetCurrentUnitTest.
 * That item is a single static value shared by all callers, so it must be set before a test logs
 * messages, and it stays in place until it is replaced.
 */
using System;
using System.Collections;
using Prisarix.Extensions;

namespace Prisarix.Studio.AutoTest
{
    public class Assert
    {
        /// <summary>
        /// Null until SetCurrentUnitTest is first called. While it is null, Message does nothing.
        /// </summary>
        private static IAutoTestItem _curAutoTestItem;

        public static void SetCurrentUnitTest(IAutoTestItem autoTestItem)
        {
            _curAutoTestItem = autoTestItem;
        }

        /// <summary>
        /// Exact decimal equality, which ignores scale. For example, 1.0m and 1.00m pass.
        /// </summary>
        public static void AreEqual(decimal expected, decimal actual)
        {
            if (expected != actual)
            {
                throw new AutoTestFailedException(expected.ToString(), actual.ToString());
            }
        }

        public static void AreEqual(int expected, int actual)
        {
            if (expected != actual)
            {
                throw new AutoTestFailedException(expected.ToString(), actual.ToString());
            }
        }

        /// <summary>
        /// The tolerance is inclusive. For example, with expected 2.0, actual 2.5 and delta 0.5,
        /// the difference is 0.5, which is not greater than delta, so the check passes.
        /// </summary>
        public static void AreEqual(double expected, double actual, double delta)
        {
            if (Math.Abs(expected - actual) > delta)
            {
                throw new AutoTestFailedException(DoubleParser.ToString(expected, null), DoubleParser.ToString(actual, null));
            }
        }

        /// <summary>
        /// The message becomes the exception's Message, and TestFailedMessage places it above the
        /// expected and actual lines.
        /// </summary>
        public static void AreEqual(int expected, int actual, string message)
        {
            if (expected != actual)
            {
                throw new AutoTestFailedException(message, expected.ToString(), actual.ToString());
            }
        }
 
        public static void AreEqual(long expected, long actual, string message)
        {
            if (expected != actual)
            {
                throw new AutoTestFailedException(message, expected.ToString(), actual.ToString());
            }
        }

        /// <summary>
        /// Compares with the virtual Equals of expected. Because of this, boxed values of different
        /// types fail: a boxed int 5 does not equal a boxed long 5.
        /// </summary>
        public static void AreEqual(object expected, object actual, string message)
        {
            if (!expected.Equals(actual))
            {
                throw new AutoTestFailedException(message, expected.ToString(), actual.ToString());
            }
        }

        /// <summary>
        /// Uses a fixed tolerance of 0.00001. For example, 1.0 against 1.000001 passes, while 1.0
        /// against 1.0001 fails.
        /// </summary>
        public static void AreEqual(double expected, double actual, string message)//default delta
        {
            if (Math.Abs(expected - actual) > 0.00001)
            {
                throw new AutoTestFailedException(message, DoubleParser.ToString(expected, null), DoubleParser.ToString(actual, null));
            }
        }

        public static void AreEqual(double expected, double actual, double delta, string message)
        {
            if (Math.Abs(expected - actual) > delta)
            {
                throw new AutoTestFailedException(message, DoubleParser.ToString(expected, null), DoubleParser.ToString(actual, null));
            }
        }

        /// <summary>
        /// The expected text gets a "not " prefix. For example, comparing 3 with 3 reports Expected
        /// "not 3" and But was "3".
        /// </summary>
        public static void AreNotEqual(decimal expected, decimal actual)
        {
            if (expected == actual)
            {
                throw new AutoTestFailedException("not " + expected.ToString(), actual.ToString());
            }
        }

        public static void AreNotEqual(int expected, int actual)
        {
            if (expected == actual)
            {
                throw new AutoTestFailedException("not " + expected, actual.ToString());
            }
        }

        public static void AreNotEqual(long expected, long actual)
        {
            if (expected == actual)
            {
                throw new AutoTestFailedException("not " + expected, actual.ToString());
            }
        }

        public static void AreNotEqual(decimal expected, decimal actual, string message)
        {
            if (expected == actual)
            {
                throw new AutoTestFailedException(message, "not " + expected.ToString(), actual.ToString());
            }
        }

        public static void AreNotEqual(int expected, int actual, string message)
        {
            if (expected == actual)
            {
                throw new AutoTestFailedException(message, "not " + expected.ToString(), actual.ToString());
            }
        }

        public static void AreNotEqual(long expected, long actual, string message)
        {
            if (expected == actual)
            {
                throw new AutoTestFailedException(message, "not " + expected.ToString(), actual.ToString());
            }
        }

        /// <summary>
        /// Formats a collection as "&lt; a, b &gt;". Each element adds its text plus ", ", and the
        /// last ", " is removed once the text is longer than the opening "&lt; ". For example, {1,
        /// 2} gives "&lt; 1, 2, ", then "&lt; 1, 2", then "&lt; 1, 2 &gt;". An empty collection
        /// skips the removal and gives "&lt;  &gt;".
        /// </summary>
        private static string ICollectionString(ICollection actual)
        {
            string s = @"< ";
            foreach (object o in actual)
            {
                s += o + @", ";
            }

            if (s.Length > 2)
            {
                s = s.Remove(s.Length - 2);
            }

            s += @" >";
            return s;
        }

        /// <summary>
        /// A linear scan that stops at the first element whose Equals accepts expected. Type
        /// matters as in AreEqual for objects: a boxed 1 does not match a boxed 1L.
        /// </summary>
        private static bool ICollectionContains<T>(ICollection col, T expected)
        {
            foreach (object val in col)
            {
                if (val.Equals(expected))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// On failure, the actual contents are listed through ICollectionString, so the report
        /// shows every element.
        /// </summary>
        public static void Contains(object expected, ICollection actual)
        {
            if (!ICollectionContains(actual, expected))
            {
                throw new AutoTestFailedException(@"collection containing " + expected, ICollectionString(actual));
            }
        }

        public static void Contains(object expected, ICollection actual, string message)
        {
            if (!ICollectionContains(actual, expected))
            {
                throw new AutoTestFailedException(message, @"collection containing " + expected, ICollectionString(actual));
            }
        }

        /// <summary>
        /// Both the expected and actual texts are fixed words, because a boolean has no other
        /// detail to report.
        /// </summary>
        public static void False(bool condition)
        {
            if (condition)
            {
                throw new AutoTestFailedException(@"False", @"True");
            }
        }

        public static void False(bool condition, string message)
        {
            if (condition)
            {
                throw new AutoTestFailedException(message, @"False", @"True");
            }
        }

        /// <summary>
        /// Tests whether the runtime type of actual can be assigned from T, meaning T is that type
        /// or derives from it. This is the reverse of "actual is a T". For example, a string value
        /// passes with T equal to string but fails with T equal to object.
        /// </summary>
        public static void IsAssignableFrom<T>(object actual)
        {
            if (!actual.GetType().IsAssignableFrom(typeof (T)))
            {
                throw new AutoTestFailedException(@"assignable from " + typeof (T).FullName, actual.GetType().FullName);
            }
        }

        /// <summary>
        /// On failure, the contents are listed so the report shows what was found.
        /// </summary>
        public static void IsEmpty(ICollection actual)
        {
            if (actual.Count != 0)
            {
                throw new AutoTestFailedException(@"<empty>", ICollectionString(actual));
            }
        }

        /// <summary>
        /// Fails only on a zero Count. The report uses fixed texts and not the collection's
        /// contents.
        /// </summary>
        public static void IsNotEmpty(ICollection actual)
        {
            if (actual.Count == 0)
            {
                throw new AutoTestFailedException(@"<not empty>", @"<empty>");
            }
        }

        public static void True(bool condition)
        {
            if (!condition)
            {
                throw new AutoTestFailedException(@"True", @"False");
            }
        }

        public static void True(bool condition, string message)
        {
            if (!condition)
            {
                throw new AutoTestFailedException(message, @"True", @"False");
            }
        }

        /// <summary>
        /// Requires the exact runtime type, so a derived instance fails. For example, a string
        /// value fails with T equal to object.
        /// </summary>
        public static void IsInstanceOf<T>(object actual)
        {
            if (typeof (T) != actual.GetType())
            {
                throw new AutoTestFailedException(@"instance of " + typeof (T).FullName, actual.GetType().FullName);
            }
        }

        public static void IsNotNull(object actual)
        {
            if (actual == null)
            {
                throw new AutoTestFailedException(@"not null", @"null");
            }
        }

        public static void IsNotNull(object actual, string message)
        {
            if (actual == null)
            {
                throw new AutoTestFailedException(message, @"not null", @"null");
            }
        }

        public static void IsNull(object actual)
        {
            if (actual != null)
            {
                throw new AutoTestFailedException(@"null", @"not null");
            }
        }

        public static void IsNull(object actual, string message)
        {
            if (actual != null)
            {
                throw new AutoTestFailedException(message, @"null", @"not null");
            }
        }

        /// <summary>
        /// Quietly drops the message when no current item is set or its TestMessages collection is
        /// null.
        /// </summary>
        public static void Message(TestMessage message)
        {
            _curAutoTestItem?.TestMessages?.Add(message);
        }
    }
}

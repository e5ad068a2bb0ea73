/*
 * Presents auto-test results as rows. UnitTestResultRecord exposes one test item through read-only
 * properties, and AutoTestColumnAttribute marks each property as a column. The attribute keeps no
 * data: every getter returns a fixed default, and every setter discards its value.
 */
using Prisarix.Reflection;

namespace Prisarix.Studio.AutoTest
{
    /// <summary>
    /// Reports empty text, column 0, width 0, no word wrap and no serialization, whatever named
    /// arguments are given.
    /// </summary>
    public sealed class AutoTestColumnAttribute : System.Attribute, IColumnAttribute
    {
        public string Text
        {
            get
            {
                return string.Empty;
            }

            set
            {
            }
        }

        public int ColumnNumber
        {
            get
            {
                return 0;
            }

            set
            {
            }
        }

        public int Width
        {
            get
            {
                return 0;
            }

            set
            {
            }
        }

        public bool WordWrap
        {
            get
            {
                return false;
            }

            set
            {
            }
        }

        public bool Serialize
        {
            get
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Wraps one test item. Each property reads the item when it is accessed, so the record
    /// reflects later changes to the test.
    /// </summary>
    public sealed class UnitTestResultRecord
    {
        private IAutoTestItem AutoTest { get; }

        public UnitTestResultRecord(IAutoTestItem test)
        {
            AutoTest = test;
        }

        [AutoTestColumn()]
        public string Text
        {
            get
            {
                return AutoTest.Text;
            }
        }

        [AutoTestColumn()]
        public bool Success
        {
            get
            {
                // Success is true only for the Success status. Every other status reads as false.
                if (AutoTest.AutoTestStat == AutoTestStatusEnum.Success)
                {
                    return true;
                }

                return false;
            }
        }

        [AutoTestColumn()]
        public string TestMessage
        {
            get
            {
                return AutoTest.TestMessage;
            }
        }

        [AutoTestColumn()]
        public long ElapsedMilliseconds
        {
            get
            {
                return AutoTest.ElapsedMilliseconds;
            }
        }

        public override string ToString()
        {
            return Text;
        }
    }
}

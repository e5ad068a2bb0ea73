/*
 * Named value that stores its text as a number parsed by DoubleParser.Parse; how a failed parse is
 * handled is up to that parser.
 */
using Prisarix.Extensions;

namespace Prisarix.Studio.Utils
{
    public class PrsDoubleValue : PrsValue
    {
        public PrsDoubleValue(string name) : base(name)
        {
        }

        public double Value { get; private set; }

        public override void SetValue(string valueStr)
        {
            Value = DoubleParser.Parse(valueStr);
        }
    }
}

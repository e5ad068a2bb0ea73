/*
 * Named value that stores its text unchanged and holds an empty string until SetValue runs.
 */
namespace Prisarix.Studio.Utils
{
    public class PrsStringValue : PrsValue
    {
        public string Value { get; set; } = string.Empty;

        public PrsStringValue(string name) : base(name)
        {
        }

        public override void SetValue(string valueStr)
        {
            Value = valueStr;
        }
    }
}

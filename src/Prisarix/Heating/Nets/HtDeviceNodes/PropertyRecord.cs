using Prisarix.Reflection;

namespace Prisarix.Heating.Nets.HtDeviceNodes
{
    /// <summary>
    /// One line of a device node's description in a report: the name of a property and its value. A line
    /// with neither (both null) is an empty separator line.
    /// </summary>
    public sealed class PropertyRecord
    {
        public PropertyRecord(string name, object value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>The property's name.</summary>
        [ColumnInfo(Name = "Name", ColumnNumber = 1)]
        public string Name { get; }

        /// <summary>The property's value.</summary>
        [ColumnInfo(Name = "Value", ColumnNumber = 2)]
        public object Value { get; }
    }
}

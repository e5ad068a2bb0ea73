using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.DocCore
{
    /// <summary>
    /// The stored value of one field of a document record: the column it belongs to, by name, and
    /// its text. A saved report keeps these under its record items and reads them back by column
    /// name.
    /// </summary>
    [ItemSerializable]
    public class DocRecordFieldItem : Item
    {
        /// <summary>
        /// Name of the document column of the field.
        /// </summary>
        [ItemPropertySerializable]
        public string ColumnName { get; set; }

        /// <summary>
        /// Text of the field.
        /// </summary>
        [ItemPropertySerializable]
        public string Value { get; set; }
    }
}

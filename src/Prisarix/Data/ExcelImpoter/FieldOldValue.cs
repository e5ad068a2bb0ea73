/*
 * Hidden data type holding one field's previous value as text, identified by table name, object id
 * and database field name.
 */
using Prisarix.Studio.Tree;

namespace Prisarix.Data.ExcelImpoter
{
    [DataType(Text = "OldValues", Visible = false)]
    public class FieldOldValue
    {        
        [DataFieldPrimitive]
        public string TableName { get; set; }
        [DataFieldPrimitive]
        public int ObjectId { get; set; }

        [DataFieldPrimitive]
        public string DbFieldName { get; set; }

        [DataFieldPrimitive]
        public string OldValue { get; set; }
    }
}

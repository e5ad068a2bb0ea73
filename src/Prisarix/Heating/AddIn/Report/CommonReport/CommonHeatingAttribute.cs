/*
 * Declares three attribute types: two carry an untyped Text value that any object can fill, and
 * the third carries a Type given through its constructor.
 */
using System;

namespace Prisarix.Heating.AddIn.Report.CommonReport
{
    sealed class CommonHeatingCategoryAttribute : Attribute
    {
        public object Text { get; set; }
    }
    
    sealed class CommonHeatingAttribute : Attribute
    {
        public object Text { get; set; }
    }

    sealed class DynamicCommonHeatingAttribute : Attribute
    {
        public DynamicCommonHeatingAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; set; }
    }
}

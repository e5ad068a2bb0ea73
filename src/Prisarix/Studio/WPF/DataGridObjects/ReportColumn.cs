/*
 * Describes one report column: the attribute it shows and a flag for the enum, bool or color
 * rendering that Report.CreateColumn picks. The copy constructor copies the flags and shares the
 * same attribute instance.
 */
using Prisarix.Reflection;

namespace Prisarix.Studio.WPF.DataGridObjects
{
    public class ReportColumn
    {
        public ReportColumn()
        {
            
        }

        public ReportColumn(ReportColumn column)
        {
            // Passing a null column throws NullReferenceException.
            ItemViewableAttribute = column.ItemViewableAttribute;
            IsBool = column.IsBool;
            IsEnum = column.IsEnum;
            IsColor = column.IsColor;
        }

        public ItemViewableAttribute ItemViewableAttribute { get; set; }

        public bool IsEnum { get; set; }

        public bool IsBool { get; set; }

        public bool IsColor { get; set; }
    }
}

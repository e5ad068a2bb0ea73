/*
 * One column of a schedule: grid and sheet widths, visibility, heading and number format; FieldId
 * links it to filters and sort groups.
 */
namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitScheduleField
    {
        double GridColumnWidth { get; set; }
        double SheetColumnWidth { get; set; }
        IRevitScheduleFieldId FieldId { get; }
        string Name { get; }
        bool IsHidden { get; set; }

        string ColumnHeading { get; set; }

        IRevitFormatOptions GetFormatOptions();
        void SetFormatOptions(IRevitFormatOptions options);
    }
}

/*
 * Adapts a host schedule field to the platform interface: property getters and setters read and
 * write the wrapped field directly. Format options cross the boundary as RevitFormatOptions
 * wrappers in both directions.
 */
using Prisarix.Common.Guard;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
    internal sealed class RevitScheduleField : IRevitScheduleField
    {
        /// <summary>
        /// FieldId is captured once at construction and not re-read from the wrapped field.
        /// </summary>
        public RevitScheduleField(Autodesk.Revit.DB.ScheduleField scheduleField)
        {
            // Null is rejected before FieldId is read on the next line, where it would otherwise
            // fail with NullReferenceException.
            ThrowIf.Argument.IsNull(scheduleField, nameof(scheduleField));
            Field = scheduleField;
            // Filter factories later unwrap this id to its host value to build filters on this
            // column.
            FieldId = new RevitScheduleFieldId(scheduleField.FieldId);
        }

        private Autodesk.Revit.DB.ScheduleField Field { get; }

        /// <inheritdoc />
        public IRevitScheduleFieldId FieldId { get; }

        /// <inheritdoc />
        public string ColumnHeading
        {
            // Reads and writes pass straight to the host field, so a heading set here shows
            // through any other wrapper of the same host field.
            get => Field.ColumnHeading;
            set => Field.ColumnHeading = value;
        }

        /// <inheritdoc />
        public double GridColumnWidth
        {
            get => Field.GridColumnWidth;
            set => Field.GridColumnWidth = value;
        }

        /// <inheritdoc />
        public double SheetColumnWidth
        {
            get => Field.SheetColumnWidth;
            set => Field.SheetColumnWidth = value;
        }

        /// <inheritdoc />
        public bool IsHidden
        {
            get => Field.IsHidden;
            set => Field.IsHidden = value;
        }

        /// <inheritdoc />
        public string Name => Field.GetName();

        /// <inheritdoc />
        public IRevitFormatOptions GetFormatOptions() => new RevitFormatOptions(Field.GetFormatOptions());

        /// <inheritdoc />
        public void SetFormatOptions(IRevitFormatOptions options) => Field.SetFormatOptions(
            ((RevitFormatOptions)options).FormatOptions);
    }
}

/*
 * Filter providers that decide whether a property of a note is shown. Each one keeps the note it
 * was built with and reads it on every Visible call, so a later change to NoteType or the other
 * flags shows up on the next read.
 */
using Prisarix.Acad.Interop.Enum;
using Prisarix.Common.Guard;
using Prisarix.Kit.Reflection;

namespace Prisarix.Acad.Objects.Views.PropertyVisible;

public static class PropertyVisible
{
    public sealed class NoteTypeMndView : IFilterPropertyProvider
    {
        public NoteTypeMndView(IAcadAttributeNote note)
        {
            Guard.ThrowIf.Argument.IsNull(note, nameof(note));
            _note = note;
        }

        public bool Visible => _note.NoteType == NoteModeType.NOTE_MND;

        private readonly IAcadAttributeNote _note;
    }

    public sealed class NoteTypeMlineView : IFilterPropertyProvider
    {
        public NoteTypeMlineView(IAcadAttributeNote note)
        {
            Guard.ThrowIf.Argument.IsNull(note, nameof(note));
            _note = note;
        }

        public bool Visible => _note.NoteType == NoteModeType.NOTE_MLINE;

        private readonly IAcadAttributeNote _note;
    }

    public sealed class NoteTypeMlineViewAndMlineColumnLimited : IFilterPropertyProvider
    {
        public NoteTypeMlineViewAndMlineColumnLimited(IAcadAttributeNote note)
        {
            Guard.ThrowIf.Argument.IsNull(note, nameof(note));
            _note = note;
        }

        /// <summary>
        /// Visible only when the note is an MLINE note and its column limit is on; a false in
        /// either hides the property.
        /// </summary>
        public bool Visible => _note is { NoteType: NoteModeType.NOTE_MLINE, IsMLineColumnLimited: true };

        private readonly IAcadAttributeNote _note;
    }

    public sealed class NoteTypeNameNotEmpty : IFilterPropertyProvider
    {
        /// <summary>
        /// This one takes the concrete AcadAttributeNote, because NoteTypeName is not on the
        /// IAcadAttributeNote interface shown.
        /// </summary>
        public NoteTypeNameNotEmpty(AcadAttributeNote note)
        {
            Guard.ThrowIf.Argument.IsNull(note, nameof(note));
            _note = note;
        }

        /// <summary>
        /// A null or empty type name hides the property.
        /// </summary>
        public bool Visible => !string.IsNullOrEmpty(_note.NoteTypeName);

        private readonly AcadAttributeNote _note;
    }

    public sealed class IsOutLine : IFilterPropertyProvider
    {
        public IsOutLine(IAcadAttributeNote note)
        {
            Guard.ThrowIf.Argument.IsNull(note, nameof(note));
            _note = note;
        }

        public bool Visible => _note.IsOutLine;

        private readonly IAcadAttributeNote _note;
    }
}

using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Kit.Reflection;
using Prisarix.Utils;

namespace Prisarix.CAE.NoteSettings.PropertyVisible;

/// <summary>
/// Rules that decide whether a note pattern property is shown to the user, based on the pattern
/// item's current values.
/// </summary>
public class PropertyVisible
{
        public sealed class CaeNotePatternItemHasOutLineIsVisible : IFilterPropertyProvider
    {
        /// <summary>
        /// Windows-Свойство CaeNotePatternItemHasOutLine доступно, когда в свойстве NoteViewTypeProp любое значение, кроме CadNoteTypeList.Single и CadNoteTypeList.Mlist
        /// </summary>
        /// <param name="item"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public CaeNotePatternItemHasOutLineIsVisible(ICaeNotePatternItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            _item = item;
        }

        public bool Visible
        {
            get
            {
                // Only these five view types allow an outline. Single, Mlist and any type not
                // listed here hide the property.
                var visibleList = new List<CadNoteTypeList>
                {
                    CadNoteTypeList.MtextPart,
                    CadNoteTypeList.Mleader,
                    CadNoteTypeList.Mtext,
                    CadNoteTypeList.MlistType,
                    CadNoteTypeList.Number
                };
                return visibleList.Any(t => t == _item.NoteViewTypeProp);
            }
        }

        private readonly ICaeNotePatternItem _item;
    }

    public sealed class CaeNotePatternItemIsHasOutLine : IFilterPropertyProvider
    {
        /// <summary>
        /// Windows-Свойство LineLengthAndAngle доступно, когда свойство HasOutLine == true и свойство NoteViewTypeProp имеет тип,
        /// который позволяет задать свойства курсора
        /// </summary>
        /// <param name="item"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public CaeNotePatternItemIsHasOutLine(ICaeNotePatternItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            _item = item;
        }

        public bool Visible
        {
            get
            {
                // Reuses the outline rule, so LineLengthAndAngle stays hidden for view types
                // without an outline, even when HasOutLine is true.
                var propCursorProvider = new CaeNotePatternItemHasOutLineIsVisible(_item);
                return _item.HasOutLine && propCursorProvider.Visible;
            }
        }

        private readonly ICaeNotePatternItem _item;
    }

    public sealed class NoteViewTypePropIsMlistType : IFilterPropertyProvider
    {
        /// <summary>
        /// Windows-Свойство Text доступно, когда в свойстве NoteViewTypeProp значение CadNoteTypeList.MlistType
        /// </summary>
        /// <param name="item"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public NoteViewTypePropIsMlistType(ICaeNotePatternItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            _item = item;
        }

        public bool Visible
        {
            get
            {
                // Only MlistType shows Text. Mlist is a different value and keeps it hidden.
                return _item.NoteViewTypeProp == CadNoteTypeList.MlistType;
            }
        }

        private readonly ICaeNotePatternItem _item;
    }
}

/*
 * Presents a text note through the IWoCadTextNote contract and splits the work between two wrapped
 * objects. Note formatting, strings, borders, list content and bounds go to the IWoTextNote, while
 * the note's placement goes to the IWoAttribute. Only AttrNotePosition converts coordinates: on
 * each access it asks the workspace wrapper for the current paper id and runs the point through
 * the scale service. Every other member forwards values unchanged, including sizes and shifts, and
 * turns out parameters into return values or ref parameters.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Acad.Interop.Enum;
using Prisarix.Acad.Interop.Interface;
using Prisarix.Common.Guard;
using Prisarix.Utils.Point3d;

namespace Prisarix.Cad.Impl
{
    [UsedImplicitly]
    public sealed class WoCadTextNote : IWoCadTextNote
    {
        private readonly ICadScaleService _cadScaleService;
        private readonly IWsWoWrapper _wsWoWrapper;
        private readonly IWoTextNote _woTextNote;
        private readonly IWoAttribute _woAttribute;

        /// <summary>
        /// All four dependencies are guarded against null before assignment, so members use the
        /// fields without checks.
        /// </summary>
        public WoCadTextNote(ICadScaleService cadScaleService, IWsWoWrapper wsWoWrapper, IWoTextNote woTextNote, IWoAttribute woAttribute)
        {
            Guard.ThrowIf.Argument.IsNull(cadScaleService, nameof(cadScaleService));
            Guard.ThrowIf.Argument.IsNull(wsWoWrapper, nameof(wsWoWrapper));
            Guard.ThrowIf.Argument.IsNull(woTextNote, nameof(woTextNote));
            Guard.ThrowIf.Argument.IsNull(woAttribute, nameof(woAttribute));

            _cadScaleService = cadScaleService;
            _wsWoWrapper = wsWoWrapper;
            _woTextNote = woTextNote;
            _woAttribute = woAttribute;
        }

        #region IWoCadTextNote Members

        /// <summary>
        /// The angle and the reference vector go to RotateNote as given. Unlike AttrNotePosition,
        /// the vector is not scaled.
        /// </summary>
        public void AttrNoteRotate(double angle, Point3d refVec)
        {
            _woTextNote.RotateNote(angle, refVec);
        }

        /// <summary>
        /// The ref parameters act only as outputs: whatever the caller passes in is overwritten by
        /// the corners reported by GetBorder. The corners are returned without any paper-to-model
        /// conversion.
        /// </summary>
        public void GetTextNoteBoundBox(ref Point3d minPoint, ref Point3d maxPoint)
        {
            _woTextNote.GetBorder(out minPoint, out maxPoint);
        }

        public void SetAttrNoteString(string str1, string str2, string str3)
        {
            _woTextNote.SetString(str1, str2, str3);
        }

        /// <summary>
        /// As with the bounding box, the incoming ref values are discarded and replaced by the
        /// three strings from GetString.
        /// </summary>
        public void GetAttrNoteString(ref string str1, ref string str2, ref string str3)
        {
            _woTextNote.GetString(out str1, out str2, out str3);
        }

        public bool AttrNoteLine
        {
            get
            {
                return _woTextNote.GetNoteLine();
            }
            set
            {
                _woTextNote.SetNoteLine(value);
            }
        }

        public bool IsUnderlineMl
        {
            get
            {
                return _woTextNote.IsUnderlineForMlNote();
            }
            set
            {
                _woTextNote.SetUnderlineForMlNote(value);
            }
        }

        public bool IsAutoUpdate
        {
            get
            {
                return _woTextNote.GetAutoUpdate();
            }
            set
            {
                _woTextNote.SetAutoUpdate(value);
            }
        }

        public bool IsMultilineNoteColumnLimited
        {
            get
            {
                return _woTextNote.GetColumnLimited();
            }
            set
            {
                _woTextNote.SetColumnLimited(value);
            }
        }

        public int MultilineNoteColumnLineCount
        {
            get
            {
                return _woTextNote.GetColumnLineCount();
            }
            set
            {
                _woTextNote.SetColumnLineCount(value);
            }
        }

        public bool AttrNoteBorder
        {
            get
            {
                return _woTextNote.GetNoteBorder();
            }
            set
            {
                _woTextNote.SetNoteBorder(value);
            }
        }

        public bool AttrNoteOutLine
        {
            get
            {
                return _woTextNote.GetOutLine();
            }
            set
            {
                _woTextNote.SetOutLine(value);
            }
        }

        public void SetAttrNoteStringBorders(bool b1, bool b2, bool b3)
        {
            _woTextNote.SetStringBorders(b1, b2, b3);
        }

        /// <summary>
        /// The incoming ref values are ignored; all three flags are overwritten from
        /// GetStringBorders.
        /// </summary>
        public void GetAttrNoteStringBorders(ref bool b1, ref bool b2, ref bool b3)
        {
            _woTextNote.GetStringBorders(out b1, out b2, out b3);
        }

        public bool AttrNoteAttributeBehavior
        {
            get
            {
                return _woTextNote.GetAttributeBehavior();
            }
            set
            {
                _woTextNote.SetAttributeBehavior(value);
            }
        }

        /// <summary>
        /// The arrow type is a raw int, passed both ways without mapping or validation.
        /// </summary>
        public int AttrNoteArrowType
        {
            get
            {
                return _woTextNote.GetArrowType();
            }
            set
            {
                _woTextNote.SetArrowType(value);
            }
        }

        public string AttrNoteFont
        {
            get
            {
                _woTextNote.GetFont(out var font);
                return font;
            }
            set
            {
                _woTextNote.SetFont(value);
            }
        }

        /// <summary>
        /// The size is forwarded as is in both directions. Unlike AttrNotePosition, no paper
        /// scaling is applied here.
        /// </summary>
        public double AttrNoteSize
        {
            get
            {
                return _woTextNote.GetSize();
            }
            set
            {
                _woTextNote.SetSize(value);
            }
        }

        /// <summary>
        /// The array reference is handed over unchanged in both directions. This wrapper does no
        /// null or empty check of its own.
        /// </summary>
        public string[] AttrNoteListContent
        {
            get
            {
                _woTextNote.GetListContent(out var content);
                return content;
            }
            set
            {
                _woTextNote.SetListContent(value);
            }
        }

        public bool AttrNoteIsLeft
        {
            get
            {
                return _woTextNote.GetLeftMode();
            }
            set
            {
                _woTextNote.SetLeftMode(value);
            }
        }

        public bool AttrNoteIsUp
        {
            get
            {
                return _woTextNote.GetUpMode();
            }
            set
            {
                _woTextNote.SetUpMode(value);
            }
        }

        /// <summary>
        /// Exposes the note mode as an int. The getter casts NoteModeType to int, and the setter
        /// casts back with no range check. Any int therefore reaches SetViewNoteType, including
        /// values with no named NoteModeType member.
        /// </summary>
        public int AttrNoteType
        {
            get
            {
                return (int)_woTextNote.GetViewNoteType();
            }
            set
            {
                _woTextNote.SetViewNoteType((NoteModeType)value);
            }
        }

        /// <summary>
        /// Read-only here; the name is fetched from the note again on each read.
        /// </summary>
        public string AttrNoteTypeName
        {
            get
            {
                _woTextNote.GetNoteTypeName(out var name);
                return name;
            }
        }

        public bool AttrNoteWipeout
        {
            get
            {
                return _woTextNote.GetWipeout();
            }
            set
            {
                _woTextNote.SetWipeout(value);
            }
        }

        /// <summary>
        /// The shift is forwarded unscaled, the same as AttrNoteSize.
        /// </summary>
        public double AttrNoteShift
        {
            get
            {
                return _woTextNote.GetShift();
            }
            set
            {
                _woTextNote.SetShift(value);
            }
        }

        public NoteLayerRule NoteLayerRule
        {
            get
            {
                return _woTextNote.GetNoteLayerRule();
            }
            set
            {
                _woTextNote.SetNoteLayerRule(value);
            }
        }

        /// <summary>
        /// Position is the only scaled member, and it comes from the IWoAttribute rather than the
        /// IWoTextNote. The getter converts the stored point with GetPointScaledToModel and the
        /// setter converts with GetPointScaledFromModel. Each uses the paper id current at that
        /// access.
        /// </summary>
        public Point3d AttrNotePosition
        {
            get
            {
                // Position                
                var paperId = _wsWoWrapper.GetPaperId();
                Point3d position = _woAttribute.GetPosition();
                return _cadScaleService.GetPointScaledToModel(paperId, position);
            }
            set
            {
                // Position                
                var paperId = _wsWoWrapper.GetPaperId();
                var notePositionScaled = _cadScaleService.GetPointScaledFromModel(paperId, value);
                _woAttribute.SetPosition(notePositionScaled);
            }
        }
        #endregion
    }
}

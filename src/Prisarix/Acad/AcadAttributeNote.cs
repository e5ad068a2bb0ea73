/*
 * Wraps one attribute note in the CAD drawing and exposes its text lines, leader, layout and font
 * settings as editable properties. Attach copies the note's state from the wrapper's WoTextNote
 * into private fields. Most setters then update their field first and, only when AcId is not null,
 * open a short-lived IObjectData from GetDataAccess, write the value back and dispose it. Outline,
 * arrow type, border, wipeout, text shift and font style have no backing field, so they are read
 * from or written to the drawing on every access. Most accessors log failures through
 * ExceptionLogger and swallow them, while a few setters and Rotate let exceptions reach the
 * caller. Changes to text height or font notify an owning AcadComplex that its children's graphics
 * changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Design;
using Prisarix.Acad.Interop.Enum;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Objects.Views.PropertyVisible;
using Prisarix.Data;
using Prisarix.Design;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Nets;
using Prisarix.Graphic;
using Prisarix.Kit;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Kit.Reflection;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI;
using Prisarix.Reflection;
using Prisarix.Studio.Utils;
using Prisarix.Utils.Point3d;

using Prisarix.Acad.Objects;

namespace Prisarix.Acad
{
    /// <summary>
    /// Атрибутная надпись.
    /// </summary>
    [Type(Text = PlatformLocalizationDictionary.АтрибутнаяНадпись)]
    [CategoryOrders(PlatformLocalizationDictionary.Общие, 0,
            CadToolwareLocalizationDictionary.Текст, 1,
            CadToolwareLocalizationDictionary.ВнешнийВид, 2,
            PlatformLocalizationDictionary.Параметры, 3,
            PlatformLocalizationDictionary.Шрифт, 4,
            PlatformLocalizationDictionary.Слой, 5)]
    public sealed class AcadAttributeNote : AcadNode, IAcadAttributeNote
    {
      #region Поля

        /// <summary>
        /// Координаты размещения начала отверстия для выноски.
        /// </summary>
        private Point3d _pos;

        /// <summary>
        /// Текст надписи в первой строке.
        /// </summary>
        private string _text1 = string.Empty;

        /// <summary>
        /// Текст надписи во второй строке.
        /// </summary>
        private string _text2 = string.Empty;

        /// <summary>
        /// Текст надписи в третьей строке.
        /// </summary>
        private string _text3 = string.Empty;

        /// <summary>
        /// Высота текста и размер элементов.
        /// </summary>
        private double _size;

        /// <summary>
        /// Направление.
        /// </summary>
        private bool _isLeftMode;

        /// <summary>
        /// Выноска есть.
        /// </summary>
        private bool _isLine = true;

        /// <summary>
        /// Выноска с подчеркиванием.
        /// </summary>
        private bool _isUnderlineML;

        /// <summary>
        /// Whether the multiline note limits how many lines go into one column; it is read in
        /// Attach and written through IsMLineColumnLimited.
        /// </summary>
        private bool _isMLineColumnLimited;
        /// <summary>
        /// Line count per column used with the limit above; it stays 0 until Attach or a setter
        /// assigns it, and MLineColumnLineCount only accepts values of 1 or more.
        /// </summary>
        private int _mLineColumnLineCount;

        /// <summary>
        /// Содержимое всей выноски.
        /// </summary>
        private List<string> _content = new List<string>();

        /// <summary>
        /// Тип выноски.
        /// </summary>
        private NoteModeType _noteType = NoteModeType.Default;

        /// <summary>
        /// Флаг, определяющий как размещается текст выноски.
        /// True - Сверху
        /// False - снизу
        /// </summary>
        private bool _isUpMode = true;

        /// <summary>
        /// Флаг. Определяет, будут ли автоматически обновляться выноски.
        /// </summary>
        private bool _isAutoUpdate = true;

        /// <summary>
        /// Правило определения имени слоя-маркера для выносок с номерами различных типов (позиции, поза-позиции, обозначение и т.п.).
        /// </summary>
        private NoteLayerRule _noteLayerRule;
      #endregion Поля

        #region Конструкторы

        /// <summary>
        /// Only hands the net to AcadNode; every cached field keeps its initializer until Attach
        /// reads the real values: empty strings, empty Content, Default note type, and leader, up
        /// mode and auto update all on.
        /// </summary>
        public AcadAttributeNote(IAcadNet net) : base(net)
        {
        }

        #endregion Конструкторы

        #region Методы

        /// <summary>
        /// Заполняет объект параметрами из AutoCAD.
        /// </summary>
        public override void Attach(IWsWoWrapper wo)
        {
            // The base node's attach runs first; the note fields below are then read straight from
            // wo.WoTextNote rather than through GetDataAccess.
            base.Attach(wo);

            //*********************************
            // Заполнение полей, считанных из AutoCAD
            // для возможности их редактирования.
            //*********************************
            try
            {
                // Fields are assigned directly, not via the property setters, so nothing is
                // written back to the drawing while loading. The reads run in order inside one
                // try: if one throws, the fields before it already hold new values and those after
                // it keep their previous ones.
                wo.WoTextNote.GetAttrNoteString(ref _text1, ref _text2, ref _text3);
                _isLine = wo.WoTextNote.AttrNoteLine;
                _size = wo.WoTextNote.AttrNoteSize;
                _isLeftMode = wo.WoTextNote.AttrNoteIsLeft;
                _isUpMode = wo.WoTextNote.AttrNoteIsUp;
                // The integer from the wrapper is cast to NoteModeType without a range check, so
                // an unknown code is kept as an unnamed enum value.
                _noteType = (NoteModeType)wo.WoTextNote.AttrNoteType;
                _isUnderlineML = wo.WoTextNote.IsUnderlineMl;
                _pos = wo.WoTextNote.AttrNotePosition;
                _isMLineColumnLimited = wo.WoTextNote.IsMultilineNoteColumnLimited;
                _mLineColumnLineCount = wo.WoTextNote.MultilineNoteColumnLineCount;
                _isAutoUpdate = wo.WoTextNote.IsAutoUpdate;
                // NoteTypeName has a private setter, and this is the only place in the class that
                // assigns it.
                NoteTypeName = wo.WoTextNote.AttrNoteTypeName;
                _noteLayerRule = wo.WoTextNote.NoteLayerRule;
                // Content is cleared and refilled in place instead of being assigned, so the same
                // list instance is kept and neither the Content setter's write-back nor its
                // NoteType reset runs.
                Content.Clear();
                Content.AddRange(wo.WoTextNote.AttrNoteListContent);
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so a failed read leaves a partly refreshed
                // object.
                ExceptionLogger.Log(ex);
            }
        }

        #endregion Методы

        #region Свойства

        /// <summary>
        /// Координаты размещения начала отверстия для выноски.
        /// </summary>
        public Point3d Position
        {
            get { return _pos; }
            set
            {
                // The cached value changes even when the note has no drawing entity yet; it is
                // pushed to AttrNotePosition only when AcId is set.
                _pos = value;
                // An object with a null AcId has no drawing entity yet, so the setter keeps only
                // the local value.
                if (AcId.IsNull)
                {
                    return;
                }
                // GetDataAccess opens access for this one write, and the using declaration
                // disposes it at the end of the try block; a failure is logged and the local value
                // stays changed.
                try
                {
                    using IObjectData data = GetDataAccess();
                    data.WoTextNote.AttrNotePosition = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                }
            }
        }

        /// <summary>
        /// Имя типа выголски
        /// </summary>
        [Property(Text = PlatformLocalizationDictionary.ИмяТипа, Category = PlatformLocalizationDictionary.Общие, ReadOnly = true)]
        [PropertyOrder(100)]
        [DynamicPropertyFilter(typeof(PropertyVisible.NoteTypeNameNotEmpty))]
        public string NoteTypeName { get; private set; }

      #region Свойства, связанные с текстом выноски

        /// <summary>
        /// Содержимое первой строки выноски.
        /// </summary>
        [Property(Text = PlatformLocalizationDictionary.ВидNode, Category = CadToolwareLocalizationDictionary.Текст)]
        [PropertyOrder(100)]
        [DynamicPropertyFilter(typeof(PropertyVisible.NoteTypeMlineView))]
        public string Text1
        {
            get
            {
                return _text1;
            }
            set
            {
                // Only the first line is cached here, but SetAttrNoteString always receives all
                // three cached lines, so the second and third are resent unchanged.
                _text1 = value;
                if (AcId.IsNull)
                {
                    return;
                }
                try
                {
                    using IObjectData data = GetDataAccess();
                    data.WoTextNote.SetAttrNoteString(_text1, _text2, _text3);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                }
            }
        }

        /// <summary>
        /// Содержимое второй строки выноски.
        /// </summary>
        [Property(Text = PlatformLocalizationDictionary.Позиция, Category = CadToolwareLocalizationDictionary.Текст)]
        [PropertyOrder(101)]
        [DynamicPropertyFilter(typeof(PropertyVisible.NoteTypeMndView))]
        public string Text2
        {
            get
            {
                return _text2;
            }
            set
            {
                // As with Text1, the whole set of three strings is rewritten; e.g. setting Text2
                // to "5" sends (_text1, "5", _text3).
                _text2 = value;
                if (AcId.IsNull)
                {
                    return;
                }
                try
                {
                    using IObjectData data = GetDataAccess();
                    data.WoTextNote.SetAttrNoteString(_text1, _text2, _text3);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                }
            }
        }

        /// <summary>
        /// Содержимое третьей строки выноски.
        /// </summary>
        [Property(Text = PlatformLocalizationDictionary.Обозначение, Category = CadToolwareLocalizationDictionary.Текст)]
        [PropertyOrder(102)]
        [DynamicPropertyFilter(typeof(PropertyVisible.NoteTypeMndView))]
        public string Text3
        {
            get
            {
                return _text3;
            }
            set
            {
                // Same three-string write as Text1 and Text2; if the write fails, the field is
                // already updated while the drawing keeps the old text.
                _text3 = value;
                if (AcId.IsNull)
                {
                    return;
                }
                try
                {
                    using IObjectData data = GetDataAccess();
                    data.WoTextNote.SetAttrNoteString(_text1, _text2, _text3);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                }
            }
        }

        /// <summary>
        /// Внешний контур выноски
        /// </summary>
        [Property(Text = CadToolwareLocalizationDictionary.ВнешнийКонтур, Category = CadToolwareLocalizationDictionary.ВнешнийВид)]
        [PropertyOrder(202)]
        public bool IsOutLine
        {
            get
            {
                // No field backs this value, so it is read from the drawing on each get. An
                // unattached note reports true, while a failed read reports false.
                if (AcId.IsNull)
                {
                    return true;
                }

                try
                {
                    using (IObjectData data = GetDataAccess())
                    {
                        return data.WoTextNote.AttrNoteOutLine;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                }

                return false;
            }
            set
            {
                // Setting an unattached note does nothing, because there is no cached field to
                // keep the value.
                if (AcId.IsNull)
                {
                    return;
                }

                try
                {
                    using (IObjectData data = GetDataAccess())
                    {
                        data.WoTextNote.AttrNoteOutLine = value;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                }
            }
        }

        /// <summary>
        /// Тип выносной линейки
        /// </summary>
        [Property(Text = CadToolwareLocalizationDictionary.ВыноснаяЛинейка, Category = CadToolwareLocalizationDictionary.ВнешнийВид)]
        [DynamicPropertyFilter(typeof(PropertyVisible.IsOutLine))]
        [PropertyOrder(203)]
        public AcadNoteLineArrow OutType
        {
            get
            {
                // The cast of -1 is returned unchanged when the note is unattached or the read
                // throws.
                AcadNoteLineArrow lineArrow = (AcadNoteLineArrow)(-1);

                if (AcId.IsNull)
                {
                    return lineArrow;
                }

                try
                {
                    using IObjectData data = GetDataAccess();
                    lineArrow = (AcadNoteLineArrow)data.WoTextNote.AttrNoteArrowType;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                }

                return lineArrow;
            }
            set
            {
                if (AcId.IsNull)
                {
                    return;
                }

                try
                {
                    using (IObjectData data = GetDataAccess())
                    {
                        // The enum is sent to the wrapper as its integer value.
                        data.WoTextNote.AttrNoteArrowType = (int)value;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                }
            }
        }

        /// <summary>
        /// Выносная линия есть
        /// </summary>
        [Property(
            Text = CadToolwareLocalizationDictionary.ВыноснаяЛиния,
            Category = CadToolwareLocalizationDictionary.ВнешнийВид)]
        [DynamicPropertyFilter(typeof(PropertyVisible.NoteTypeMndView))]
        [PropertyOrder(205)]
        public bool IsLine
        {
            get
            {
                return _isLine;
            }
            set
            {
                // Cached first, then written as AttrNoteLine when attached; Attach reloads it from
                // the same wrapper property.
                _isLine = value;
                if (AcId.IsNull)
                {
                    return;
                }
                try
                {
                    using (IObjectData data = GetDataAccess())
                    {
                        data.WoTextNote.AttrNoteLine = _isLine;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                }
            }
        }

        /// <summary>
        /// Граница выноски есть
        /// </summary>
        [Property(Text = PlatformLocalizationDictionary.ГраницаExt, Category = CadToolwareLocalizationDictionary.ВнешнийВид)]
        [PropertyOrder(206)]
        public bool IsBorder
        {
            get
            {
                // res stays false if the note is unattached or the read fails, so both cases read
                // as no border.
                bool res = false;

                if (AcId.IsNull)
                {
                    return false;
                }

                try
                {
                    using (IObjectData data = GetDataAccess())
                    {
                        res = data.WoTextNote.AttrNoteBorder;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                }

                return res;
            }
            set
            {
                // Like the other uncached properties, the value is dropped when AcId is null.
                if (AcId.IsNull)
                {
                    return;
                }

                try
                {
                    using (IObjectData data = GetDataAccess())
                    {
                        data.WoTextNote.AttrNoteBorder = value;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                }
            }
        }

        /// <summary>
        /// Наличие закрашенной области под обрез выноски
        /// </summary>
        [Property(Text = CadToolwareLocalizationDictionary.ЗакрашеннаяОбласть, Category = CadToolwareLocalizationDictionary.ВнешнийВид)]
        [PropertyOrder(208)]
        public bool IsWipeout
        {
            get
            {
                // Read live from AttrNoteWipeout; unattached notes and failed reads both give
                // false.
                if (AcId.IsNull)
                {
                    return false;
                }

                try
                {
                    using (IObjectData data = GetDataAccess())
                    {
                        return data.WoTextNote.AttrNoteWipeout;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                }

                return false;
            }
            set
            {
                if (AcId.IsNull)
                {
                    return;
                }

                try
                {
                    using (IObjectData data = GetDataAccess())
                    {
                        data.WoTextNote.AttrNoteWipeout = value;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                }
            }
        }

        /// <summary>
        /// Смещение текста от горизонтальной полки выноски.
        /// </summary>
        [Property(Text = CadToolwareLocalizationDictionary.СдвигТекстаНадПолкой, Category = CadToolwareLocalizationDictionary.ВнешнийВид)]
        [PropertyOrder(207)]
        public double ShiftAboveText
        {
            get
            {
                // Read live from AttrNoteShift; the getter returns 0 when the note is unattached
                // or the read fails.
                if (AcId.IsNull)
                {
                    return 0;
                }

                try
                {
                    using (IObjectData data = GetDataAccess())
                    {
                        return data.WoTextNote.AttrNoteShift;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                }

                return 0;
            }
            set
            {
                // запрещается синхронизировть вставки с негативным значением смещения отступа
                if (AcId.IsNull || (value < 0))
                {
                    return;
                }

                // Only non-negative shifts reach the drawing: e.g. -2 returned above without any
                // change, while 0 or 1.5 is written here.
                try
                {
                    using (IObjectData data = GetDataAccess())
                    {
                        data.WoTextNote.AttrNoteShift = value;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                }
            }
        }

      #endregion Свойства, связанные с текстом выноски

        /// <summary>
        /// Высота текста и размер элементов
        /// </summary>
        [Property(Text = PlatformLocalizationDictionary.Высота, Category = PlatformLocalizationDictionary.Шрифт)]
        [PropertyOrder(302)]
        public double TextSize
        {
            get
            {
                return _size;
            }
            set
            {
                // Zero or negative heights are ignored entirely: e.g. setting 0 or -1 keeps the
                // previous _size and skips both the write and the notification.
                if (value <= 0)
                {
                    return;
                }
                _size = value;

                // An unattached note keeps the new size but returns here, so its owner is not
                // notified.
                if (AcId.IsNull)
                {
                    return;
                }

                try
                {
                    using (IObjectData data = GetDataAccess())
                    {
                        data.WoTextNote.AttrNoteSize = _size;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                }

                // Runs after the write even if that write failed and was logged, so an owning
                // AcadComplex is notified whenever an attached note gets a positive size.
                OnTextSizeModified();
            }
        }

        /// <summary>
        /// Содержимое выноски
        /// </summary>
        [Property(Text = PlatformLocalizationDictionary.Содержимое, Category = CadToolwareLocalizationDictionary.Текст)]
        [PropertyOrder(103)]
        [DynamicPropertyFilter(typeof(PropertyVisible.NoteTypeMlineView))]
        [Editor(typeof(CollectionEditor), typeof(UITypeEditor))]
        public List<string> Content
        {
            get
            {
                return _content;
            }
            set
            {
                // The list reference itself is replaced, so the caller's list becomes the note's
                // content and later edits to it show in the getter; the drawing only receives the
                // snapshot made by ToArray.
                _content = value;
                // When the note is unattached, the NoteType check below is skipped as well.
                if (AcId.IsNull)
                {
                    return;
                }
                try
                {
                    using (IObjectData data = GetDataAccess())
                    {
                        data.WoTextNote.AttrNoteListContent = _content.ToArray();
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                }

                // After the write, a multiline note whose entries are all null or empty falls back
                // to Default through the NoteType setter, which also writes the new type; e.g.
                // ["", null] switches the type, while ["", "A"] keeps it.
                if ((NoteType == NoteModeType.MultilineNoteAvailable) && IsEmptyContent())
                {
                    NoteType = NoteModeType.Default;
                }
            }
        }

        /// <summary>
        /// Returns false at the first entry that has text, and true otherwise, including for an
        /// empty list.
        /// </summary>
        private bool IsEmptyContent()
        {
            foreach (string str in Content)
            {
                if (!string.IsNullOrEmpty(str))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Тип выноски
        /// 0 - бескорпусая,
        /// 1 - корпусная,
        /// 2 - многострочная
        /// </summary>
        [Property(Text = PlatformLocalizationDictionary.ТипExt, Category = CadToolwareLocalizationDictionary.ВнешнийВид)]
        [PropertyOrder(199)]
        public NoteModeType NoteType
        {
            get
            {
                return _noteType;
            }
            set
            {
                // There is no validation: any NoteModeType value, named or not, is cached and sent
                // as its integer to AttrNoteType.
                _noteType = value;
                if (AcId.IsNull)
                {
                    return;
                }
                try
                {
                    using (IObjectData data = GetDataAccess())
                    {
                        data.WoTextNote.AttrNoteType = (int)_noteType;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                }
            }
        }

        /// <summary>
        /// Стиль шрифта
        /// </summary>
        [Property(Text = CadToolwareLocalizationDictionary.СтильШрифта, Category = PlatformLocalizationDictionary.Шрифт)]
        [PropertyOrder(300)]
        [TypeConverter(typeof(FontNameValuesProvider))]
        public string TextsStyle
        {
            set
            {
                // The font name is never cached, so setting it on an unattached note does nothing.
                if (AcId.IsNull)
                {
                    return;
                }

                // This setter has no try/catch, so an exception from GetDataAccess or the write
                // reaches the caller and OnTextSizeModified is not called.
                using (IObjectData data = GetDataAccess())
                {
                    data.WoTextNote.AttrNoteFont = value;
                }

                // The owner is notified the same way as after a height change.
                OnTextSizeModified();
            }
            get
            {
                if (AcId.IsNull)
                {
                    return string.Empty;
                }

                // The getter also lets exceptions through; the finally block disposes the data
                // access on both return and throw, and the null-conditional call skips disposal if
                // GetDataAccess returned null.
                IObjectData data = GetDataAccess();

                try
                {
                    return data.WoTextNote.AttrNoteFont;
                }
                finally
                {
                    data?.Dispose();
                }
            }
        }

        /// <summary>
        /// Only an owning AcadComplex, found through MainOwner, is told via
        /// OnChildrenGraphicsChanged; with any other owner or none, the call does nothing.
        /// </summary>
        private void OnTextSizeModified()
        {
            if (MainOwner is AcadComplex complex)
            {
                complex.OnChildrenGraphicsChanged();
            }
        }

        /// <summary>
        /// Направление.
        /// </summary>
        public bool LeftMode
        {
            get
            {
                return _isLeftMode;
            }
            set
            {
                // Setting the current value again is ignored and opens no data access; only a real
                // change is cached and, when attached, written as AttrNoteIsLeft.
                if (_isLeftMode != value)
                {
                    _isLeftMode = value;
                    if (AcId.IsNull)
                    {
                        return;
                    }
                    try
                    {
                        using (IObjectData data = GetDataAccess())
                        {
                            data.WoTextNote.AttrNoteIsLeft = _isLeftMode;
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Log(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Определяет положение текста выноски на полке выноски сверху (true) или снизу (false)
        /// </summary>
        public bool IsUpMode
        {
            get
            {
                return _isUpMode;
            }
            set
            {
                // Same change-only rule as LeftMode: repeating the current value writes nothing to
                // the drawing.
                if (_isUpMode != value)
                {
                    _isUpMode = value;
                    if (AcId.IsNull)
                    {
                        return;
                    }
                    try
                    {
                        using (IObjectData data = GetDataAccess())
                        {
                            data.WoTextNote.AttrNoteIsUp = _isUpMode;
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Log(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Доступ к состоянию Mode через перечислимый тип (purely for the editor)
        /// </summary>
        [PropertyOrder(200)]
        [Property(Text = CadToolwareLocalizationDictionary.ПоложениеНадписи, Category = CadToolwareLocalizationDictionary.ВнешнийВид)]
        public LeftModeType Mode
        {
            get
            {
                // Maps the cached bool to the enum shown in the editor: true gives LeftMode, false
                // gives RightMode.
                if (_isLeftMode)
                {
                    return LeftModeType.LeftMode;
                }
                return LeftModeType.RightMode;
            }
            set
            {
                // Any value other than LeftModeType.LeftMode, unnamed values included, selects
                // right mode; the change goes through LeftMode, so its change check and write-back
                // apply.
                if (value == LeftModeType.LeftMode)
                {
                    LeftMode = true;
                }
                else
                {
                    LeftMode = false;
                }
            }
        }

        /// <summary>
        /// Доступ к состоянию UpMode через перечислимый тип (purely for the editor)
        /// </summary>
        [PropertyOrder(201)]
        [Property(Text = CadToolwareLocalizationDictionary.ПоложениеНаполки, Category = CadToolwareLocalizationDictionary.ВнешнийВид)]
        [DynamicPropertyFilter(typeof(PropertyVisible.NoteTypeMlineView))]
        public UpDownModeType UpMode
        {
            get
            {
                // True maps to UpMode and false to DownMode.
                if (_isUpMode)
                {
                    return UpDownModeType.UpMode;
                }
                else
                {
                    return UpDownModeType.DownMode;
                }
            }
            set
            {
                // Only UpDownModeType.UpMode places the text above the shelf; every other value
                // places it below, via IsUpMode.
                if (value == UpDownModeType.UpMode)
                {
                    IsUpMode = true;
                }
                else
                {
                    IsUpMode = false;
                }
            }
        }

        /// <summary>
        /// Текст с подчеркиванием.
        /// </summary>
        [Property(Text = PlatformLocalizationDictionary.Подчеркивание, Category = PlatformLocalizationDictionary.Параметры)]
        [DynamicPropertyFilter(typeof(PropertyVisible.NoteTypeMlineView))]
        [PropertyOrder(400)]
        public bool IsUnderlineML
        {
            get
            {
                return _isUnderlineML;
            }
            set
            {
                // Change-only like LeftMode, so a repeated value skips the write.
                if (_isUnderlineML != value)
                {
                    _isUnderlineML = value;
                    if (AcId.IsNull)
                    {
                        return;
                    }
                    try
                    {
                        using IObjectData data = GetDataAccess();
                        data.WoTextNote.IsUnderlineMl = _isUnderlineML;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Log(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Ограничить число строк для многострочной выноски в столбце
        /// </summary>
        [Property(Text = PlatformLocalizationDictionary.Многострочная, Category = PlatformLocalizationDictionary.Параметры)]
        [DynamicPropertyFilter(typeof(PropertyVisible.NoteTypeMlineView))]
        [PropertyOrder(401)]
        public bool IsMLineColumnLimited
        {
            get
            {
                return _isMLineColumnLimited;
            }
            set
            {
                _isMLineColumnLimited = value;
                if (AcId.IsNull)
                {
                    return;
                }
                // Unlike most setters, this one has no try/catch, so a failure in GetDataAccess or
                // the write propagates to the caller after the field has already changed.
                using (IObjectData data = GetDataAccess())
                {
                    data.WoTextNote.IsMultilineNoteColumnLimited = _isMLineColumnLimited;
                }
            }
        }

        /// <summary>
        /// Число строк в многострочной выноске.
        /// </summary>
        [Property(Text = PlatformLocalizationDictionary.ЧислоСтрокВКолонке, Category = PlatformLocalizationDictionary.Параметры)]
        [DynamicPropertyFilter(typeof(PropertyVisible.NoteTypeMlineViewAndMlineColumnLimited))]
        [PropertyOrder(402)]
        public int MLineColumnLineCount
        {
            get
            {
                return _mLineColumnLineCount;
            }
            set
            {
                // Counts below 1 are ignored without notice: e.g. 0 or -3 leaves the previous
                // count in the field and the drawing, while 4 is stored and written.
                if (value >= 1)
                {
                    _mLineColumnLineCount = value;
                    if (AcId.IsNull)
                    {
                        return;
                    }
                    using IObjectData data = GetDataAccess();
                    // There is no try/catch here, so an error from the write reaches the caller
                    // with the field already updated.
                    data.WoTextNote.MultilineNoteColumnLineCount = _mLineColumnLineCount;
                }
            }
        }

        /// <summary>
        /// Флаг. Определяет, будут ли автоматически обновляться выноски.
        /// </summary>
        [PropertyOrder(100)]
        [Property(Text = CadToolwareLocalizationDictionary.АвтоматическоеОбновление, Category = CadToolwareLocalizationDictionary.ВнешнийВид)]
        public bool IsAutoUpdate
        {
            get { return _isAutoUpdate; }
            set
            {
                // Cached before the AcId check; the write below is not guarded, so exceptions
                // propagate to the caller.
                _isAutoUpdate = value;

                if (AcId.IsNull)
                {
                    return;
                }

                using IObjectData data = GetDataAccess();
                data.WoTextNote.IsAutoUpdate = _isAutoUpdate;
            }
        }

        /// <summary>
        /// Правило определения имени слоя-маркера для выносок с номерами различных типов (позиции, поза-позиции, обозначение и т.п.).
        /// </summary>
        [PropertyOrder(100)]
        [Property(
            Text = CadToolwareLocalizationDictionary.ПравилоРазмещенияВСлоеМаркере,
            Category = PlatformLocalizationDictionary.Слой,
            Description = CadToolwareLocalizationDictionary.ПравилоРазмещенияВСлоеМаркере_Discription)]
        public NoteLayerRule NoteLayerRule
        {
            get { return _noteLayerRule; }
            set
            {
                // Same pattern as IsAutoUpdate: the rule is cached first, written only when
                // attached, and exceptions are not caught here.
                _noteLayerRule = value;

                if (AcId.IsNull)
                {
                    return;
                }

                using IObjectData data = GetDataAccess();
                data.WoTextNote.NoteLayerRule = _noteLayerRule;
            }
        }

        #region IAcadAttributeNote Members

        /// <summary>
        /// Определяет границы выноски. То есть минимальная точка и максимальная точка совместно определяют бокс, который легко размещается без вращения.
        /// </summary>
        /// <param name="minPoint">Минимальная точка бокса границ.</param>
        /// <param name="maxPoint">Максимальная точка бокса границ.</param>
        public void GetBoundBox(out Point3d minPoint, out Point3d maxPoint)
        {
            // Both out points start as a default Point3d so callers always get assigned values;
            // they stay at that default when the note is unattached.
            minPoint = new Point3d();
            maxPoint = new Point3d();
            if (AcId.IsNull)
            {
                return;
            }

            try
            {
                using (IObjectData data = GetDataAccess())
                {
                    // The wrapper fills the two points by ref; a failure is logged, and the method
                    // returns whatever values the points hold at that moment.
                    data.WoTextNote.GetTextNoteBoundBox(ref minPoint, ref maxPoint);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }
        }
        #endregion

        /// <summary>
        /// Вращает объект на указанный угол относительно указанной оси вращения
        /// </summary>
        /// <param name="angle">Угол поворота в радианах.</param>
        /// <param name="rotAxe">Ось вращения(3-хкомпонентный вектор).</param>
        public override void Rotate(double angle, Point3d rotAxe)
        { 
			// Unlike the property setters, this has no AcId check or exception handling, so the
			// call goes straight to AttrNoteRotate and any error reaches the caller. The cached
			// _pos is not changed; it is refreshed only when Attach runs again or Position is set.
			using (IObjectData data = GetDataAccess())
			{
				data.WoTextNote.AttrNoteRotate(angle, rotAxe);
			}
        }

        /// <summary>
        /// Icon for this node type, taken from Images.AttributeNote.
        /// </summary>
        public override Enum Image => Images.AttributeNote;

        /// <summary>
        /// Строка, описывающая содержимое элемента для всплывающей подсказки.
        /// </summary>
        protected override string GetTooltipString()
        {
            // The tooltip is only the localized type name and includes none of the note's text.
            return string.Format(LocalizationManager.Localize(PlatformLocalizationDictionary.АтрибутнаяНадпись));
        }

      #endregion Свойства
    }
}

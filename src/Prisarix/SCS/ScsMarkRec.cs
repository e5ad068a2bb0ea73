/*
 * Defines the parts that make up an SCS port mark and their default set. ScsMarkPortConfiguration
 * fills the inherited _markRecList with thirteen records, each pairing a port mark kind with a
 * localized purpose text, a fixed short code, an on/off flag and a position. ScsMarkRec holds one
 * such part. Its grid-editable properties IsUsing, Prefix, Suffix and OrdinalNumber raise
 * RecChanged on every set, so listeners can react to edits.
 */
using System;
using Prisarix.Acad;
using Prisarix.CAE.Localization;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS
{
    [Serializable]
    public class ScsMarkPortConfiguration : ScsMarkConfiguration
    {
        #region PROTECTED METHODS

        /// <summary>
        /// Records go in with ordinal numbers 1 to 13 in list order; only WPMARK, ROOM, ROOMNUM and
        /// PORTMARK start with IsUsing true.
        /// </summary>
        protected override void FillData()
        {
            // The short code strings are fixed text, independent of the language of the localized
            // purpose string.
            _markRecList.Add(
                new ScsMarkRec(
                    ScsPortMarkEnum.MR_BUILDING_NUM,
                    LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.BUILDING),
                    "BUILDING",
                    false,
                    1));

            _markRecList.Add(
                new ScsMarkRec(
                    ScsPortMarkEnum.MR_FLOOR_NUM,
                    LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.FLOOR),
                    "FLOOR",
                    false,
                    2));

            _markRecList.Add(
                new ScsMarkRec(
                    ScsPortMarkEnum.MR_SHELL_NUM,
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibScsLocalizationDictionary.SHELL_NUMBER),
                    "SNUM",
                    false,
                    3));

            _markRecList.Add(
                new ScsMarkRec(
                    ScsPortMarkEnum.MR_SHELL_NAME,
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibScsLocalizationDictionary.SHELL_NAME),
                    "SNAME",
                    false,
                    4));

            _markRecList.Add(
                new ScsMarkRec(
                    ScsPortMarkEnum.MR_PANEL_NUM,
                    LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.PANEL_NUMBER),
                    "PNUM",
                    false,
                    5));

            _markRecList.Add(
                new ScsMarkRec(
                    ScsPortMarkEnum.MR_PANEL_NAME,
                    LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.PANEL_NAME),
                    "PNAME",
                    false,
                    6));

            _markRecList.Add(
                new ScsMarkRec(
                    ScsPortMarkEnum.MR_SHELL_PORT,
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibScsLocalizationDictionary.PORT_STAMP),
                    "SPORT",
                    false,
                    7));

            _markRecList.Add(
                new ScsMarkRec(
                    ScsPortMarkEnum.MR_WP_MARK,
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibScsLocalizationDictionary.WORK_PLACE_MARK),
                    "WPMARK",
                    true,
                    8));

            _markRecList.Add(
                new ScsMarkRec(
                    ScsPortMarkEnum.MR_ROOM,
                    LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.ROOM_NAME),
                    "ROOM",
                    true,
                    9));

            _markRecList.Add(
                new ScsMarkRec(
                    ScsPortMarkEnum.MR_WP_GL_NUM,
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibScsLocalizationDictionary.WORK_PLACE_FLOOR),
                    "FLOORNUM",
                    false,
                    10));

            _markRecList.Add(
                new ScsMarkRec(
                    ScsPortMarkEnum.MR_WP_RM_NUM,
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibScsLocalizationDictionary.WORK_PLACE_ROOM),
                    "ROOMNUM",
                    true,
                    11));

            _markRecList.Add(
                new ScsMarkRec(
                    ScsPortMarkEnum.MR_PORT_MARK,
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibScsLocalizationDictionary.PORT_MARK),
                    "PORTMARK",
                    true,
                    12));

            _markRecList.Add(
                new ScsMarkRec(
                    ScsPortMarkEnum.MR_PORT_NUM,
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibScsLocalizationDictionary.PORT_NUMBER),
                    "PORTNUM",
                    false,
                    13));
        }

        #endregion
    }

    /// <summary>
    /// Only the properties tagged UgoProperty below take part in the UgoType attribute scheme;
    /// PurposeName and ShortName are not tagged.
    /// </summary>
    [Serializable]
    [UgoType(2048, Text = "ScsMarkRec", Version = 0)]
    public class ScsMarkRec
    {
        #region FIELDS

        private ScsPortMarkEnum _portMark;

        private string _purposeName;

        private string _shortName;

        private bool _isUsing;

        private string _prefix = String.Empty;

        private string _suffix = String.Empty;

        private int _ordinalNumber;

        /// <summary>
        /// Matches the Version = 0 given in the UgoType attribute on this class.
        /// </summary>
        public const int Version = 0;

        #endregion
        #region CONSTRUCTORS

        /// <summary>
        /// Leaves every field at its default, with prefix and suffix as empty strings, not null.
        /// </summary>
        public ScsMarkRec()
        {
        }

        /// <summary>
        /// Assigns through the properties, so IsUsing and OrdinalNumber raise RecChanged here,
        /// though no handler can be attached yet.
        /// </summary>
        public ScsMarkRec(ScsPortMarkEnum portMark, string purposeName, string shortName, bool isUsing,
                          int ordinalNumber)
        {
            PortMark = portMark;
            PurposeName = purposeName;
            ShortName = shortName;
            IsUsing = isUsing;
            OrdinalNumber = ordinalNumber;
        }

        #endregion
        #region EVENTS

        /// <summary>
        /// The field: target puts NonSerialized on the event's backing delegate field, so
        /// subscribers are not serialized along with the record.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler RecChanged;

        #endregion
        #region PUBLIC PROPERTIES

        [UgoProperty]
        public ScsPortMarkEnum PortMark
        {
            get { return _portMark; }
            set { _portMark = value; }
        }

        /// <summary>
        /// Purpose and short code are read-only columns: shown in the grid, but not editable there.
        /// </summary>
        [ColumnInfo(Name = "Назначение", ColumnNumber = 1, ReadOnly = true, Width = 100)]
        public string PurposeName
        {
            get { return _purposeName; }
            set { _purposeName = value; }
        }

        [ColumnInfo(Name = "Абривиатура", Text = ObjectLibScsLocalizationDictionary.MARKING_ABBREVIATION, ColumnNumber = 2, ReadOnly = true, Width = 50)]
        public string ShortName
        {
            get { return _shortName; }
            set { _shortName = value; }
        }

        [ColumnInfo(Name = "Включить в маркировку", ColumnNumber = 3, Width = 40)]
        [UgoProperty]
        public bool IsUsing
        {
            get { return _isUsing; }
            // Raises RecChanged even when the value is unchanged, since nothing compares it with
            // the old value.
            set
            {
                _isUsing = value;
                OnRecChanged();
            }
        }

        [ColumnInfo(Name = "Префикс", ColumnNumber = 4, Width = 40)]
        [UgoProperty]
        public string Prefix
        {
            get { return _prefix; }
            set
            {
                _prefix = value;
                OnRecChanged();
            }
        }

        [ColumnInfo(Name = "Суффикс", ColumnNumber = 5, Width = 40)]
        [UgoProperty]
        public string Suffix
        {
            get { return _suffix; }
            set
            {
                _suffix = value;
                OnRecChanged();
            }
        }

        [ColumnInfo(Name = "Пор. номер", ColumnNumber = 6, Width = 40)]
        [UgoProperty]
        public int OrdinalNumber
        {
            get { return _ordinalNumber; }
            set
            {
                _ordinalNumber = value;
                OnRecChanged();
            }
        }

        #endregion
        #region PRIVATE METHODS

        /// <summary>
        /// With no subscribers this is a no-op; the handler is read once, so it cannot be removed
        /// between the null check and the call.
        /// </summary>
        private void OnRecChanged()
        {
            RecChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}

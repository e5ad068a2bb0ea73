/*
 * Represents a drawing node linked to a database device record by an integer id. It also carries a
 * label, a mounting height and a flag for the specification. The id is edited in the property grid
 * through an editor whose AcadDeviceDbIdSelector asks the device for DbIdType, so only records of
 * that database type are offered. Setting Label also sets the node title. Setting Level calls
 * OnMountingHeightChanged for subclasses, except while serialization is running. For
 * specifications, the device has no child objects and counts as one unit by default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;

#nullable enable

namespace Prisarix.CAE.Objects
{
    [Serializable()]
    public class AcadDevice : AcadNode, IDbSpecificationObject, IDbIdProvider, IMountingHeightProvider
    {
        public const int Version = 4;

        /// <summary>
        /// Defaults to "-"; the initializer does not touch TitleName, only the Label setter does.
        /// </summary>
        private string _label = "-";
        private double _level;
        private bool _IsSpec = true;
        /// <summary>
        /// Starts at -1 until a database id is assigned through DbId.
        /// </summary>
        private int _DbId = -1;
        

        public AcadDevice(IAcadNet net) : base(net)
        {

        }

        /// <summary>
        /// Null when DbRef is absent or is not a DbAcadDevice, because of the as cast.
        /// </summary>
        public DbAcadDevice? Db => DbRef as DbAcadDevice;

        /// <summary>
        /// Данные из базы данных.
        /// </summary>
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.Acad_DBDevice, Category = PlatformLocalizationDictionary.Common_DataBase, HasResetMenuItem = true, ReadOnly = false)]
        [PropPageButton(Text = PlatformLocalizationDictionary.Acad_DBDevice, Icon = Prisarix.Data.Images.AcadProjectDeviceSet,
            HandlerType = typeof(DbIdEditorButtonHandler))]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<AcadDeviceDbIdSelector>))]
       [PropertyOrder(120)]
        public virtual int DbId
        {
            get { return _DbId; }
            set { _DbId = value; }
        }

        /// <summary>
        /// The base class reads the id through this override, so a subclass overriding DbId changes
        /// what the base sees too.
        /// </summary>
        protected override int GetDbId() => DbId;

        /// <summary>
        /// The type of the object returned by EmptyDbRef(), which the id selector uses to limit the
        /// choices.
        /// </summary>
        public Type DbIdType => EmptyDbRef().GetType();

        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.IsSpec, Category = PlatformLocalizationDictionary.Common_MISC)]
        [PropertyOrder(121)]
        public bool IsSpec
        {
            get { return _IsSpec; }
            set { _IsSpec = value; }
        }

        /// <summary>
        /// Метка объекта.
        /// </summary>
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.Acad_Label, Category = PlatformLocalizationDictionary.Common_MISC)]
        [PropertyOrder(100)]
        public string Label
        {
            get => _label;
            set
            {
                _label = value;
                // Keeps the displayed title in step with the label.
                TitleName = value;
            }
        }

        /// <summary>
        /// Высота установки.
        /// </summary>
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.MountingHeight, Category = PlatformLocalizationDictionary.Common_MISC)]
        [PropertyOrder(200)]
        public double Level
        {
            get => _level;
            set
            {
                _level = value;
                // Skipped during serialization, so restoring a saved height doesn't run the change
                // hook.
                if (!SerializationInProgress) OnMountingHeightChanged();
            }
        }
        
        protected virtual void OnMountingHeightChanged()
        {
        }

        /// <summary>
        /// Reads and writes go through Level in millimetres, so writing here still triggers
        /// OnMountingHeightChanged.
        /// </summary>
        public double MountingHeightMm
        {
            get => Level;
            set => Level = value;
        }


        /// <summary>
        /// Признак независимости устройства - существует ли без ссылок на него сложных объектов (не электрических).
        /// </summary>
        [Property(Text = CadToolwareLocalizationDictionary.Acad_Independent, Category = PlatformLocalizationDictionary.Common_MISC, Visible = false)]
        public bool IsIndependent { get; private set; } = true;


        public override void Attach(IWsWoWrapper wo)
        {
            base.Attach(wo);
            // Replaces the default true with the attached wrapper's value, after the base attach
            // has run.
            IsIndependent = wo.Independence;
        }

        protected override string GetTooltipString()
        {
            // Falls back to the type name when DbRef is not a DbAcadDevice or has no name.
            var dbName = Db?.DbName;
            if (string.IsNullOrEmpty(dbName))
                return GetType().Name;

            return dbName!;
        }

        [NoteField(Text = CadToolwareLocalizationDictionary.Acad_MountingHeightNote)]
        protected string LevelNote
        {
            get
            {
                StringBuilder levelNote = new StringBuilder();

                // Fixed format with three decimals, a dot separator and no grouping, so the note
                // doesn't vary with the current culture.
                var provider = new System.Globalization.NumberFormatInfo
                {
                    NumberDecimalDigits = 3,
                    NumberDecimalSeparator = ".",
                    NumberGroupSeparator = string.Empty
                };

                // Converts millimetres to metres: a Level of 1500 gives "1.500", and 12345.6 gives
                // "12.346" after rounding.
                levelNote.Append((Level * 0.001).ToString("N", provider));

                return levelNote.ToString();
            }
        }

        [NoteField(Text = CadToolwareLocalizationDictionary.Acad_LabelNone)]
        protected string LabelNote => Label;


        /// <summary>
        /// Always returns a new empty list, so a device adds no child rows to a specification.
        /// </summary>
        List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo) =>
            new List<IDbSpecificationObject>();

        /// <summary>
        /// Quantity this device contributes to the specification; it is one unless changed.
        /// </summary>
        public virtual double SpecCount { get; set; } = 1;
    }

    public class AcadDeviceDbIdSelector : IObjectTypeSelector
    {
        public AcadDeviceDbIdSelector(AcadDevice acadDevice)
        {
            Guard.ThrowIf.Argument.IsNull(acadDevice, nameof(acadDevice));

            _acadDevice = acadDevice;
        }

        private readonly AcadDevice _acadDevice;

        /// <summary>
        /// Reads DbIdType on every call, so the selector follows the device's current database
        /// reference.
        /// </summary>
        public Type SelectType()
        {
            return _acadDevice.DbIdType;
        }
    }
}

/*
 * Common base for SCS devices that are placed on a drawing and point to a database object. It
 * keeps a database id, which starts at -1, and a label, which starts as "-". Each label assignment
 * is copied into TitleName. IsSpec starts true, and marking is switched off. DbIdType is taken
 * from EmptyDbRef, which each subclass overrides, so ScsDeviceDbIdSelector can offer the right
 * database type in the property editor for each device kind.
 */
using System;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.SCS.Db.DbScsDevice;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;

namespace Prisarix.SCS
{
    /// <summary>
    /// Базовое устройство СКС. Родитель для люка и сервисной колонны.
    /// </summary>
    [NoteTable(Text = ObjectLibScsLocalizationDictionary.ScsDevice)]
    public class ScsDevice : ScsVerticalCableObject
    {
        /// <summary>
        /// Версия
        /// </summary>
        public const int Version = 14;

        public ScsDevice(IAcadNet net)
            : base(net)
        {
        }

        [PropertyOrder(103)]
        [UgoProperty]
        [Property(Text = Prisarix.PlatformLocalizationDictionary.Marking, Category = Prisarix.PlatformLocalizationDictionary.Category_Common)]
        public override bool IsSpec { get; set; } = true;

        [PropertyOrder(102)]
        [UgoProperty]
        [Property(Text = Prisarix.PlatformLocalizationDictionary.DbObject, Category = Prisarix.PlatformLocalizationDictionary.Category_Common,
            HasResetMenuItem = true)]
        [PropPageButton(Text = Prisarix.PlatformLocalizationDictionary.DbObject, Icon = Prisarix.Data.Images.DbEdit, HandlerType = typeof(DbIdEditorButtonHandler))]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<ScsDeviceDbIdSelector>))]
        public override int DbId { get; set; } = -1;

        [SpecField(Text = Prisarix.PlatformLocalizationDictionary.DbObject)]
        public DbScsDevice Db => DbRef as DbScsDevice;

        protected override int GetDbId()
        {
            // The base class reads the id through this method, so it always returns the DbId
            // property.
            return DbId;
        }

        /// <summary>
        /// This is the runtime type of the subclass's empty reference; for ScsHatch it is the type
        /// of DbScsHatch.EmptyObjRef.
        /// </summary>
        public System.Type DbIdType => EmptyDbRef().GetType();

        private string _Label = "-";

        [PropertyOrder(100)]
        [UgoProperty]
        [Property(Text = Prisarix.PlatformLocalizationDictionary.Name, Category = Prisarix.PlatformLocalizationDictionary.Category_Common)]
        [SpecField(Text = Prisarix.PlatformLocalizationDictionary.Name)]
        public override string Label
        {
            get
            {
                return this._Label;
            }
            set
            {
                this._Label = value;
                // The title is updated together with the stored label, so the two stay the same
                // after every assignment.
                this.TitleName = value;
            }
        }

        /// <summary>
        /// Always reads false, and the setter throws the value away, so marking cannot be turned on
        /// for these devices.
        /// </summary>
        public override bool IsDoMarking
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
    }
}

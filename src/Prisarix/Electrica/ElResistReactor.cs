/*
 * Models a current-limiting reactor placed on a feeder as a device gadget, backed by a catalogue
 * record that supplies the nominal current. Unlike gadgets whose count follows the feeder's
 * phases, its specification count is a user-set integer. CopyFromDb loads that integer from a
 * custom-count gadget record. SpecCount reads and writes the same integer. The nominal current is
 * formatted into the characteristics text, and child ElFider objects are exposed as its outgoing
 * feeders.
 */
using Prisarix.Platform.Localization;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Electrica;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Evos.CommonValueObjects;
using Evos.Api.Common.Families;
using Prisarix.Common.Extensions;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.SP130;
using System;

namespace Prisarix.Electrica
{
    [DbMapType(typeof(DbElResistReactor))]
    [SpecTable(Category = ElsLocalizationDictionary.Spec_Main, Text = ElsLocalizationDictionary.ElResistReactor)]
    [SpecTableSb(Category = ElsLocalizationDictionary.Spec_Main, Text = ElsLocalizationDictionary.ElResistReactor)]
    [UgoType(3053, Text = ElsLocalizationDictionary.ElResistReactor, Version = Version)]
    public sealed class ElResistReactor : ElFiderGadget
    {
        public const int Version = 7;
        /// <summary>
        /// The single stored count behind both Count and SpecCount; it starts at 1.
        /// </summary>
        private int _count = 1;
        public ElResistReactor(IAcadNet net)
            : base(net)
        {
            // The reactor is set up as neither master nor slave, on top of being a Device gadget.
            IsMaster = false;
            IsSlave = false;
            FiderGadgetType = ElFiderGadgetType.Device;
        }
        [SpecField(Text = PlatformLocalizationDictionary.Name)]
        public DbElResistReactor Db
        {
            get { return DbRef as DbElResistReactor; }
        }

        protected override IDbObject EmptyDbRef() { return DbElResistReactor.EmptyObjRef; }
        public System.Collections.Generic.List<ElFider> OutFiders
        {
            // Returns the ElFider objects nested directly under the reactor, as produced by
            // GetChildren on each access.
            get { return GetChildren<ElFider>(); }
        }
        public override Enum Image
        {
            get { return ElectricaImages.ResistReactor; }
        }
        public override string FiderGadgetCode
        {
            // The code is the constant L, whatever the gadget type or record.
            get { return "L"; }
        }
        protected override int GetDbId()
        {
            return DbId;
        }

        [PropertyOrder(100)]
        [Prisarix.Reflection.Property(Text = WireCommonLocalizationDictionary.NominalCurrentFieldText, Category = PlatformLocalizationDictionary.ClassifCat_Electricity, ReadOnly = true)]
        public double Inom
        {
            // Without a matching record the current reads as 0, which then also appears in the
            // characteristics text.
            get { return Db?.DbInom ?? 0; }
        }

        [UgoProperty]
        [PropertyOrder(200)]
        [Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.MarkerCountFieldText, Category = PlatformLocalizationDictionary.ClassifCat_Common)]
        [SpecField(Text = PlatformLocalizationDictionary.MarkerCountFieldText)]
        public int Count
        {
            get { return _count; }
            set
            {
                _count = value;
                // The notification names RectTitle rather than Count, so listeners showing the
                // title refresh when the count changes.
                NotifyPropertyChanged("RectTitle");
            }
        }

        /// <summary>
        /// Writing through SpecCount truncates toward zero, so 2.7 becomes a Count of 2 and -0.5
        /// becomes 0.
        /// </summary>
        public override double SpecCount { get => Count; set => Count = (int)value; }

        public bool IsCanReplaceObj { get { return true; } }
        protected override string FiderGadgetCharacteristics
        {
            // Inom is formatted by DoubleParser and inserted into the localized FR1_P1 template.
            get { return string.Format(LocalizationManagerExtension.GetLocalizedString<ElsLocalizationDictionary>(ElsLocalizationDictionary.FR1_P1), DoubleParser.ToString(Inom, null)); }
        }
        public override string ToString()
        {
            return Db.DbName;
        }
        public override void CopyFromDb(DbObjectProvider dbFiderGadget)
        {
            // Only a DbCustomCountFiderGadget provides a count. Any other provider keeps the
            // current Count, and both cases continue to the base copy.
            var dbCustomCountFiderGadget = dbFiderGadget as DbCustomCountFiderGadget;
            if (dbCustomCountFiderGadget != null)
            {
                Count = dbCustomCountFiderGadget.Count;
            }
            base.CopyFromDb(dbFiderGadget);
        }
    }
}

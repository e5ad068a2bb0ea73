/*
 * Models an electrical panel whose content list holds feeders (CaeFider) of input, output and
 * connection types. The panel type, series or otherwise, decides which outgoing feeders are
 * numbered together through OutFiders. RenumberGroups assigns group numbers and input descriptions
 * from a shared prefix. RenumberShellGroups hands renumbering to the owning shell instead. The
 * panel reports itself as a specification object with no child report objects. It can accept new
 * structure items but refuses remove and reorder operations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Collections;
using Prisarix.Common.Guard;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Equipment.Boards;
using Prisarix.ObjectLib.WireCommon.CaeFider;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.CAE.Model.BoM;
using Prisarix.ObjectLib.ESN.Db.Panel;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica
{
    [UgoType(3030, Text = ElsLocalizationDictionary.El3030, Version = Version)]
    [Obsolete]
    internal class ElPanel : AcadData, IDbSpecificationObject, IDbIdProvider, IStructureCompose, IFiderBus
    {
        /// <summary>
        /// Backing field for DbId; writing it through the property also rebuilds TitleName.
        /// </summary>
        private int _dbId;

        // ReSharper disable once UnusedMember.Global
        public new const int Version = 3;

        [UgoProperty]
        [Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.IsPart, Category = PlatformLocalizationDictionary.ClassifCat_Specification)]
        public bool IsSpec { get; set; } = true;

        [UgoProperty]
        public PanelTypeEnum PanelType { get; set; } = PanelTypeEnum.Series;

        /// <summary>
        /// Plain stored count with default 1; nothing in this class derives it from the content.
        /// </summary>
        public double SpecCount { get; set; } = 1;


        public ElPanel(IAcadNet net)
            : base(net)
        {
            // The constructor sets a generic localized title. Assigning DbId later replaces it
            // with a title built from the record name.
            this.TitleName = LocalizationManagerExtension.GetLocalizedString<ElsLocalizationDictionary>(ElsLocalizationDictionary.ElPanel);
        }

        [SpecField(Text = PlatformLocalizationDictionary.Name)]
        public DbElPanel Db
        {
            get { return DbRef as DbElPanel; }
        }
        protected override IDbObject EmptyDbRef() { return DbElPanel.EmptyObjRef; }
 

        [UgoProperty]
        [Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.Name, Category = PlatformLocalizationDictionary.ClassifCat_Classification, HasResetMenuItem = true, ReadOnly = false)]
        [PropPageButton(Text = PlatformLocalizationDictionary.Name, Icon = Images.Button16_ChangeItem, HandlerType = typeof(BusTypeDbIdChangerButtonHandler))]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
        [Prisarix.Data.NotEditableId]
        public int DbId
        {
            get
            {
                return _dbId;
            }
            set
            {
                _dbId = value;
                // The title is built from Db.DbName read right after the id is stored, so it
                // reflects whichever record Db resolves to at that moment, formatted into the
                // ElPanelTitleTempl template.
                TitleName = string.Format(LocalizationManagerExtension.GetLocalizedString<ElsLocalizationDictionary>(ElsLocalizationDictionary.ElPanelTitleTempl), Db.DbName);
            }
        }

        /// <summary>
        /// Reports the type of the empty placeholder record, so the id editor knows which record
        /// type DbId refers to.
        /// </summary>
        public Type DbIdType { get { return EmptyDbRef().GetType(); } }
        protected override int GetDbId()
        {
            return DbId;
        }
        public override Enum Image
        {
            get { return ElectricaImages.Panel; }
        }

        /// <summary>
        /// Items may be added into the panel, but remove, move up and move down are all refused.
        /// </summary>
        bool IStructureCompose.IsCanAddToObj { get { return true; } }
        bool IStructureCompose.IsCanRemoveObj { get { return false; } }
        bool IStructureCompose.IsCanUpObj { get { return false; } }
        bool IStructureCompose.IsCanDownObj { get { return false; } }

        [Prisarix.Reflection.Property(Text = WireCommonLocalizationDictionary.PanelType, Category = PlatformLocalizationDictionary.ClassifCat_Classification, ReadOnly = false)]
        public PanelTypeEnum PanelTypeProp
        {
            get { return PanelType; }
            set
            {
                // The panel type is frozen once the panel has any content; a change is silently
                // ignored rather than regrouping existing feeders.
                if (ContentList.Count > 0) return;
                PanelType = value;
            }
        }

        /// <summary>
        /// Outgoing feeders collected by OutFiders are numbered first, from 1. The panel's own
        /// feeders then use three separate counters: inputs and connections start at 1, and
        /// outputs continue after the numbers given by OutFiders; a series panel's direct outputs
        /// are among OutFiders and keep the numbers given there.
        /// </summary>
        public void RenumberGroups(string prefix)
        {

            // Worked example for a series panel with prefix Q, two inputs and three collected
            // outgoing feeders: the outputs become Q1, Q2 and Q3, and the inputs are described as
            // InP: Q1 and InP: Q2 plus their GroupInfo.
            var outputNumber = 0;
            foreach (var outFider in OutFiders)
            {
                outputNumber++;
                outFider.GroupNumber = prefix + outputNumber.ToString();
            }
            var inputNumber = 1;
            // Moves the counter to the first unused output number. It becomes 4 after three
            // collected outputs, and 1 for a non-series panel, where OutFiders is empty.
            outputNumber++;
            var connectionNumber = 1;
            foreach (var panelFider in PanelFiders)
            {
                switch (panelFider.FiderType)
                {
                    case DbFider.FiderTypeEnum.INPUT_FIDER:
                        if (PanelType == PanelTypeEnum.Series)
                        {
                            // Series panels use a fixed InP: label. Other panel types pass prefix,
                            // number and GroupInfo as three arguments to the localized
                            // ElPanelInputFiderName template.
                            panelFider.DescriptionName = "InP: " + prefix + inputNumber.ToString() + panelFider.GroupInfo;
                        }
                        else
                        {
                            panelFider.DescriptionName = string.Format(LocalizationManagerExtension.GetLocalizedString<ElsLocalizationDictionary>(ElsLocalizationDictionary.ElPanelInputFiderName), prefix,
                                inputNumber.ToString(), panelFider.GroupInfo);
                        }
                        inputNumber++;
                        break;
                    case DbFider.FiderTypeEnum.OUTPUT_FIDER:
                        // Direct outgoing feeders continue after the numbers already given in the
                        // first loop; a series panel numbered them there already.
                        if (PanelType == PanelTypeEnum.Series)
                            break;
                        panelFider.GroupNumber = prefix + outputNumber.ToString();
                        outputNumber++;
                        break;
                    case DbFider.FiderTypeEnum.FiderConn:
                        // Connection feeders have their own sequence starting at 1, independent of
                        // inputs and outputs, so a connection and an output can share a number
                        // such as Q1.
                        panelFider.GroupNumber = prefix + connectionNumber.ToString();
                        connectionNumber++;
                        break;
                }
            }
        }

        public List<ICaeFider> InPanelFiders
        {
            get
            {
                // Builds a fresh list on each access, keeping only CaeFider items in the content
                // whose type is INPUT_FIDER.
                var list = new List<ICaeFider>();
                foreach (var item in ContentList)
                {
                    var fider = item as CaeFider;
                    if (fider != null && fider.FiderType == DbFider.FiderTypeEnum.INPUT_FIDER)
                    {
                        list.Add(fider);
                    }
                }
                return list;
            }
        }

        public List<CaeFider> PanelFiders
        {
            get
            {
                // Each call returns a new snapshot of the content's CaeFider items, so
                // RenumberGroups iterates a list that its own renames cannot change.
                var fiders = new List<CaeFider>();
                foreach (var item in ContentList)
                {
                    var fider = item as CaeFider;
                    if (fider != null)
                    {
                        fiders.Add(fider);
                    }
                }
                return fiders;
            }
        }

        public List<CaeFider> OutFiders
        {
            get
            {
                var outFidersList = new List<CaeFider>();
                // Only series panels collect outgoing feeders here; every other panel type gets an
                // empty list, so its outputs are numbered from the content in RenumberGroups.
                if (PanelType != PanelTypeEnum.Series) return outFidersList;
                // Outputs hanging under each input feeder come first, in input order, followed by
                // the panel's own output children. This order fixes their group numbers.
                foreach (var icaeFider in InPanelFiders)
                {
                    // The cast to IAcadObject is what exposes GetChildren on an input held as
                    // ICaeFider.
                    foreach (var fiderOut in ((IAcadObject)icaeFider).GetChildren<CaeFider>())
                    {
                        if (fiderOut.FiderType == DbFider.FiderTypeEnum.OUTPUT_FIDER)
                        {
                            outFidersList.Add(fiderOut);
                        }
                    }
                }
                foreach (var fiderOut in GetChildren<CaeFider>())
                {
                    if (fiderOut.FiderType == DbFider.FiderTypeEnum.OUTPUT_FIDER)
                    {
                        outFidersList.Add(fiderOut);
                    }
                }
                return outFidersList;
            }
        }

        public void RenumberShellGroups()
        {
            ((MainOwner as IShell) as IFidersShell)?.RenumberGroups(string.Empty);
        }

        List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            // The panel adds no nested objects to a report; a new empty list is returned on each
            // call.
            return new List<IDbSpecificationObject>();
        }
    }
}

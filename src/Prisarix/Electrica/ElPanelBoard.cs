/*
 * Presents a panel board whose electrical data comes from the first ElPanel in its content, not
 * from a database record of its own. Names, protection degree and sizes all read Panel.Db. The
 * tooltip, sizes and slave name fall back to other values when no ElPanel is present. Feeder
 * queries and group renumbering are handed to the panel. GetShellStructure is built from the
 * panel's children, and the panel's PanelType decides whether it yields one flat group or one
 * group per input feeder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Db;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Kit.Editors;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Panel;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
    [Obsolete]
    [UgoType (3029, Text = ElsLocalizationDictionary.ElsPanel, Version = Version, IsVisibleInUgoEditor = false)]
    [SpecTable (Category = ElsLocalizationDictionary.CategoryBoards, Text = ElsLocalizationDictionary.ElsPanel)]
    sealed class ElPanelBoard : ElBaseBoard
    {
        #region Constants

        public const int Version = 34;

        #endregion

        #region Constructors

        public ElPanelBoard (IAcadNet net) : base(net)
        {
        }

        #endregion

        /// <summary>
        /// Builds three lines: the title, then either the panel's database name or the
        /// HasOpenningLock message when no ElPanel is found, then the mounting height.
        /// </summary>
        protected override string GetTooltipString()
        {
            var sb = new StringBuilder();
            sb.AppendFormat(ElsLocalizationDictionary.Info.GetLocalizedString(), TitleName);
            sb.AppendLine();
            if (Panel != null)
            {
                sb.AppendFormat(WireCommonLocalizationDictionary.Db.GetLocalizedString(), Panel.Db.DbName);
                sb.AppendLine();
            }
            else
            {
                sb.Append(ElsLocalizationDictionary.HasOpenningLock.GetLocalizedString());
                sb.AppendLine();
            }
            sb.AppendFormat(ElsLocalizationDictionary.MountingHeight.GetLocalizedString(), MountingHeight);
            return sb.ToString();
        }

        #region ElBaseBoard override members

        public override Type GetBoardDbType()
        {
            return typeof(DbElPanel);
        }

        [SpecField (Text = WireCommonLocalizationDictionary.PanelObj)]
        public ElPanel Panel
        {
            // Scans ContentList on every access and returns the first ElPanel, or null when none
            // is present; members that read Panel several times repeat the scan.
            get
            {
                foreach (IAcadObject obj in ContentList)
                    if (obj is ElPanel) return obj as ElPanel;
                return null;
            }
        }

        protected override IDbObject EmptyDbRef()
        {
            return null;
        }

        protected override int GetDbId()
        {
            return -2;
        }

        public override List<IPort> ShellFilling
        {
            // Empty on a board with no ElPanel.
            get { return Panel == null ? new List<IPort>() : Panel.GetChildren<IPort> (typeof(ElFider)); }
        }

        /// <summary>
        /// Does nothing without an ElPanel; otherwise numbering is left entirely to the panel.
        /// </summary>
        public override void RenumberGroups(string prefix)
        {
            if (Panel == null) return;
            Panel.RenumberGroups(prefix);
        }

        public override ElBoardType GetBoardType()
        {
            return ElBoardType.PANEL_TYPE;
        }

        public override List<ICaeFider> InputFiders
        {
            get
            {
                var inFiderList = new List<ICaeFider>();
                  // && binds tighter than ||, so the list is empty when there is no panel, or when
                  // the panel is of PanelType Two and this board is a sub board; in every other
                  // case the panel's own InPanelFiders list is returned.
                  if (Panel == null || Panel.PanelType == PanelTypeEnum.Two &&  IsSubBoard)
                    return inFiderList;

                return Panel.InPanelFiders;
            }
        }

        /// <summary>
        /// PanelType One puts every CaeFider child into a single structure item. Otherwise output
        /// feeders are grouped first, then each input feeder opens its own item holding that feeder
        /// followed by its children. Example: two outputs and two inputs give three items: the
        /// outputs, then input one with its children, then input two with its children.
        /// </summary>
        public override List<ElShellBusStructure> GetShellStructure()
        {
            var result = new List<ElShellBusStructure>();
            var structureItem = new ElShellBusStructure();
            var childrenList = Panel.GetChildren<CaeFider>();
            if (Panel.PanelType == PanelTypeEnum.One)
            {
                structureItem.AppendFiders(childrenList);
                result.Add(structureItem);
                return result;
            }

            var isInnerBoard = IsSubBoard;
            // Collects the OUTPUT_FIDER children; their group is added only when it is non-empty,
            // so no empty leading item appears.
            var inCaeFiderList = new List<CaeFider>();
            foreach (var child in childrenList)
            {
                if (child.FiderType != FiderTypeEnum.OUTPUT_FIDER)
                    continue;
                inCaeFiderList.Add(child);
            }

            if (inCaeFiderList.Count > 0)
            {
                structureItem.AppendFiders(inCaeFiderList);
                result.Add(structureItem);
                // A fresh item is needed so the input feeders below do not land in the output
                // group.
                structureItem = new ElShellBusStructure();
            }

            foreach (var child in childrenList)
            {
                if (child.FiderType != FiderTypeEnum.INPUT_FIDER)
                    continue;
                var fider = new ElShellBusFider(child);
                // On a sub board every input feeder is flagged as a sub input.
                if (isInnerBoard)
                    fider.IsSubInput = true;
                structureItem.Fiders.Add(fider);
                var innerChildren = child.GetChildren<CaeFider>();
                // The input's own CaeFider children follow it inside the same item.
                structureItem.AppendFiders(innerChildren, true);
                result.Add(structureItem);
                structureItem = new ElShellBusStructure();
            }

            return result;
        }

        public override string ShellDbName
        {
            get
            {
                return Panel.Db.DbName;
            }
        }

        public override string ShellIpName
        {
            get
            {
                // Empty string when the panel's database record has no protection degree.
                return Panel.Db.DbSafeDegree == null
                    ? string.Empty
                    : Panel.Db.DbSafeDegree.Degree;
            }
        }

        public override bool IsCanAddToObj
        {
            get
            {
                return true;
            }
        }

        public override bool IsCanReplaceObj
        {
            get
            {
                return true;
            }
        }

        public override string SlaveDbName 
        {
            get
            {
                // Falls back to the base name when there is no panel or its DbName is null or
                // empty.
                var dbName = Panel?.Db.DbName;
                return !string.IsNullOrEmpty(dbName)
                    ? dbName
                    : base.SlaveDbName;
            }
        }

        protected override double BoardSizeX
        {
            // Both sizes are 0 without a panel, otherwise the width and depth from the panel's
            // record.
            get { return Panel == null ? 0 : Panel.Db.DbWidth; }
        }

        protected override double BoardSizeY
        {
            get { return Panel == null ? 0 : Panel.Db.DbDepth; }
        }

        public override Enum Image
        {
            get { return ElectricaImages.PanelBoard; }
        }

        #endregion
    }
}

/*
 * A standard board keeps its feeders directly in ContentList and takes its catalogue name,
 * protection degree, width and depth from a DbElStandartBoard record reached through Db. Db is a
 * cast of DbRef, so every member that reads Db needs DbRef to hold that record type, and
 * EmptyDbRef supplies the placeholder record. Renumbering walks only top-level feeders; through
 * IFiderBus, RenumberShellGroups reuses it with an empty prefix. The shell structure is a single
 * group of all child feeders, with no split between input and output feeders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Db;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Equipment.Boards;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
    [Obsolete]
    [UgoType (3027, Text = ElsLocalizationDictionary.ElsBoard, Version = Version, IsVisibleInUgoEditor = false)]
    [SpecTable (Category = ElsLocalizationDictionary.CategoryBoards, Text = ElsLocalizationDictionary.ElsBoard)]
    [DocSubPattern (Text = ElsLocalizationDictionary.ElsBoard, SchemaName = "SpecificationStandartBoardPattern")]
    [Serializable]
    sealed class ElStandartBoard : ElBaseBoard, IFiderBus
    {
        #region Constants

        /// <summary>
        /// Passed to the UgoType attribute as the type's version.
        /// </summary>
        public const int Version = 34;

        #endregion

        #region Constructors

        public ElStandartBoard(IAcadNet net) : base(net)
        {
        }

        #endregion

        #region IItemObject Members

        [SpecField (Text = PlatformLocalizationDictionary.Type)]
        public DbElStandartBoard Db
        {
            // Null when DbRef holds any other record type; ShellDbName, ShellIpName, the tooltip
            // and both size properties then dereference null.
            get { return DbRef as DbElStandartBoard; }
        }

        protected override IDbObject EmptyDbRef()
        {
            // DbIdPrpType reads the type of this placeholder, so it must stay non-null.
            return DbElStandartBoard.EmptyObjRef;
        }

        #endregion #region IItemObject Members

        #region ElBaseBoard override members

        public override Type GetBoardDbType()
        {
            return typeof(DbElStandartBoard);
        }

        public override ElBoardType GetBoardType()
        {
            // Marks this board as the standard kind, as against the rail and panel kinds.
            return ElBoardType.STANDART_TYPE;
        }

        protected override string GetTooltipString()
        {
            var sb = new StringBuilder();
            sb.AppendFormat(ElsLocalizationDictionary.InfoStandart.GetLocalizedString(), TitleName);
            sb.AppendLine();
            // The second tooltip line needs Db; the first line uses only TitleName.
            sb.AppendFormat(WireCommonLocalizationDictionary.Db.GetLocalizedString(), Db.DbName);
            sb.AppendLine();
            // A "\n" is appended rather than AppendLine so the feeder names follow on separate
            // lines.
            sb.AppendFormat(
                ElsLocalizationDictionary.MountingHeight.GetLocalizedString() + "\n",
                MountingHeight);

            // Each direct child feeder's title is listed on its own line after the mounting
            // height.
            foreach (var item in GetChildren<ElFider>())
            {
                sb.Append(item.TitleName + "\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Refreshing all properties after a change lets the grid re-read the db-backed values that
        /// follow the new type.
        /// </summary>
        [PropertyOrder (110)]
        [Property (Text = PlatformLocalizationDictionary.Type, Category = PlatformLocalizationDictionary.CategoryMain, HasResetMenuItem = true, ReadOnly = false)]
        [PropPageButton (Text = PlatformLocalizationDictionary.Type, 
            Icon = Images.ButtonDots, 
            HandlerType = typeof(BusTypeDbIdChangerButtonHandler))]
        [RefreshProperties (RefreshProperties.All)]
        [Editor (typeof(DbIdEditor<BusTypeDbIdChangerButtonHandler>), typeof(UITypeEditor))]
        [NotEditableId]
        public int DbIdPrp
        {
            get { return DbId; }
            // Assigns the base DbId, which selects the record that Db casts from DbRef.
            set { DbId = value; }
        }

        public Type DbIdPrpType
        {
            // Relies on EmptyDbRef never returning null here.
            get { return EmptyDbRef().GetType(); }
        }

        #endregion

        public override List<IPort> ShellFilling
        {
            get { return GetChildren<IPort, ElFider> (); }
        }

        /// <summary>
        /// Numbers only top-level feeders, with one counter per type; e.g. prefix "Q" and Input,
        /// Output, Output gives 1, Q1, Q2.
        /// </summary>
        public override void RenumberGroups(string prefix)
        {
            int inputCounter = 0;
            int secondCounter = 0;
            int outputCounter = 0;
            foreach (var obj in ContentList)
            {
                var fider = obj as ElFider;
                // Non-feeder content is skipped and advances no counter.
                if (fider == null) continue;

                // Feeders of any other type keep their existing GroupNumber.
                switch (fider.FiderType)
                {
                    case FiderTypeEnum.INPUT_FIDER:
                        inputCounter++;
                        fider.GroupNumber = inputCounter.ToString();
                        break;

                    case FiderTypeEnum.OUTPUT_FIDER:
                        outputCounter++;
                        // With prefix "QF" the second output feeder becomes "QF2"; input and
                        // second feeders never take the prefix.
                        fider.GroupNumber = prefix + outputCounter.ToString();
                        break;

                    case FiderTypeEnum.Second:
                        secondCounter++;
                        fider.GroupNumber = secondCounter.ToString();
                        break;
                }
            }
        }

        public override List<ICaeFider> InputFiders
        {
            get
            {
                List<ICaeFider> inFiderList = new List<ICaeFider>();
                foreach (IAcadObject obj in ContentList)
                {
                    // Only direct entries of ContentList whose type is input count; input feeders
                    // nested inside other feeders are not collected.
                    if (!(obj is CaeFider) || ((CaeFider)obj).FiderType != FiderTypeEnum.INPUT_FIDER) continue;
                    // A new list is built on each read, so callers can change it without touching
                    // the board.
                    inFiderList.Add(obj as CaeFider);
                }

                return inFiderList;
            }
        }

        public override List<ElShellBusStructure> GetShellStructure()
        {
            var result = new List<ElShellBusStructure>();
            var structureItem = new ElShellBusStructure();
            // A standard board always returns exactly one structure with every child feeder.
            var childrenFiders = GetChildren<CaeFider>();

            // No extra flag is passed here, unlike the panel board, which passes true for the
            // children of its input feeders.
            structureItem.AppendFiders(childrenFiders);
            result.Add(structureItem);

            return result;
        }

        public override string ShellDbName
        {
            get { return Db.DbName; }
        }

        public override string ShellIpName
        {
            get
            {
                // An empty string stands in when the record has no protection degree.
                return Db.DbSafeDegree == null 
                    ? string.Empty 
                    : Db.DbSafeDegree.Degree;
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

        /// <summary>
        /// Renumbering for the bus omits the prefix, so output groups become plain 1, 2, 3.
        /// </summary>
        public void RenumberShellGroups()
        {
            // The same per-type counters apply as in RenumberGroups; input and second feeders are
            // numbered exactly as with a prefix.
            RenumberGroups(string.Empty);
        }

        protected override double BoardSizeX
        {
            // Width and depth come from the catalogue record, not from the drawn geometry.
            get { return Db.DbWidth; }
        }

        protected override double BoardSizeY
        {
            get { return Db.DbDepth; }
        }

        public override Enum Image
        {
            get { return ElectricaImages.StandartBoard; }
        }
    }
}

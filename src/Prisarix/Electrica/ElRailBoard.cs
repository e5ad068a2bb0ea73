/*
 * Presents a rail board whose type comes from its own DbElRailBoard record, chosen through the
 * DbIdPrp property editor, and whose feeders sit directly in its content list. RenumberGroups
 * walks the ElFider tree depth-first with board-wide counters, one per feeder kind. InputFiders
 * looks only at top-level content. GetShellStructure takes its feeder order from the resolved
 * IShellBusBuilder and packs all feeders into one structure item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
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
    [UgoType (3031, Text = ElsLocalizationDictionary.ElsRail, Version = Version, IsVisibleInUgoEditor = false)]
    [SpecTable (Category = ElsLocalizationDictionary.CategoryBoards, Text = ElsLocalizationDictionary.ElsRail)]
    sealed class ElRailBoard : ElBaseBoard
    {
        private readonly IShellBusBuilder _shellBusBuilder;

        #region Constants

        public const int Version = 34;

        #endregion

        #region Constructors

        /// <summary>
        /// Sets the label from the boards category text and resolves the shell bus builder once, at
        /// construction, for later GetShellStructure calls.
        /// </summary>
        public ElRailBoard (IAcadNet net) : base(net)
        {
            Label = ElsLocalizationDictionary.CategoryBoards.GetLocalizedString();
            _shellBusBuilder = CwPlatform.ResolveNotNull<IShellBusBuilder>();
        }

        #endregion

        #region IItemObject Members

        [SpecField (Text = PlatformLocalizationDictionary.Type)]
        public DbElRailBoard Db
        {
            // Null when DbRef is not a DbElRailBoard.
            get { return DbRef as DbElRailBoard; }
        }

        /// <summary>
        /// DbIdPrpType uses the runtime type of this empty reference to tell the id editor which
        /// record type to offer.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbElRailBoard.EmptyObjRef;
        }

        #endregion #region IItemObject Members

        #region ElBaseBoard override members

        public override Type GetBoardDbType()
        {
            return typeof(DbElRailBoard);
        }

        public override ElBoardType GetBoardType()
        {
            return ElBoardType.RAIL_TYPE;
        }

        protected override string GetTooltipString()
        {
            var sb = new StringBuilder();
            sb.AppendFormat(ElsLocalizationDictionary.InfoRail.GetLocalizedString(), TitleName);
            sb.AppendLine();
            sb.AppendFormat(WireCommonLocalizationDictionary.Db.GetLocalizedString(), Db.DbName);
            sb.AppendLine();
            sb.AppendFormat(ElsLocalizationDictionary.MountingHeight.GetLocalizedString(), MountingHeight);
            return sb.ToString();
        }

        /// <summary>
        /// Exposes DbId to the property grid with a database id editor; RefreshProperties.All makes
        /// the grid reload every property after the id changes, so values derived from Db are shown
        /// anew.
        /// </summary>
        [PropertyOrder (110)]
        [Property (Text = PlatformLocalizationDictionary.Type, Category = PlatformLocalizationDictionary.CategoryMain, HasResetMenuItem = true, ReadOnly = false)]
        [PropPageButton (
              Text = PlatformLocalizationDictionary.Type
            , HandlerType = typeof(DbIdEditorButtonHandler)
            , Icon = Images.ButtonDots
            )]
        [RefreshProperties (RefreshProperties.All)]
        [Editor (typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
        public int DbIdPrp
        {
            get { return DbId; }
            set { DbId = value; }
        }

        public Type DbIdPrpType
        {
            get { return EmptyDbRef().GetType(); }
        }

        #endregion

        public override List<IPort> ShellFilling
        {
            get { return GetChildren<IPort, ElFider> (); }
        }

        /// <summary>
        /// The counters are fields, not locals, so the recursive RenumberGroup calls share them;
        /// they are reset at the start of every RenumberGroups.
        /// </summary>
        int _counterIn;
        int _counterSec;
        int _counterOut;
        public override void RenumberGroups (string prefix)
        {
            _counterIn = 0;
            _counterSec = 0;
            _counterOut = 0;
            // Only top-level ElFider entries start a walk; other content is skipped.
            foreach(var group in  ContentList)
            {
                var railGroup = group as ElFider;
                if (railGroup != null)
                    RenumberGroup (railGroup, prefix);
            }
        }

        /// <summary>
        /// Children are numbered before their parent. Example with prefix P: an input feeder
        /// holding two output feeders gives the outputs P1 and P2, then the input gets 1. A second
        /// such input then gets outputs P3 and P4 and the number 2, since the counters run across
        /// the whole board. Feeder types other than the three handled keep their current number.
        /// </summary>
        void RenumberGroup(ElFider group, string prefix)
        {
            var childGroups = group.GetChildren<ElFider>();
            foreach (var childGroup in childGroups) RenumberGroup(childGroup, prefix);
            switch (group.FiderType)
            {
                case FiderTypeEnum.INPUT_FIDER:
                    _counterIn++;
                    group.GroupNumber = _counterIn.ToString();
                    break;

                case FiderTypeEnum.OUTPUT_FIDER:
                    // Output feeders with children and plain outputs share one counter, so their
                    // prefixed numbers do not repeat.
                    _counterOut++;
                    group.GroupNumber = prefix + _counterOut.ToString();
                    break;

                case FiderTypeEnum.Second:
                    _counterSec++;
                    group.GroupNumber = _counterSec.ToString();
                    break;
            }
        }

        /// <summary>
        /// Only direct content entries are checked, so input feeders nested under other feeders are
        /// not listed; a new list is built on each read.
        /// </summary>
        public override List<ICaeFider> InputFiders
        {
            get 
            {
                var inFiderList = new List<ICaeFider>();
                foreach (IAcadObject obj in ContentList)
                {
                    var fider = obj as CaeFider;
                    if (fider != null && fider.FiderType == FiderTypeEnum.INPUT_FIDER)
                        inFiderList.Add(fider);
                }

                return inFiderList;
            }
        }

        /// <summary>
        /// Always returns exactly one structure item, holding every feeder from the builder in the
        /// builder's order; an input feeder that has CaeFider children is flagged as a sub input.
        /// </summary>
        public override List<ElShellBusStructure> GetShellStructure()
        {
            var result = new List<ElShellBusStructure>();
            var structureItem = new ElShellBusStructure();
            var childrenList = _shellBusBuilder.GetShellFidersStructure(this);

            foreach (var child in childrenList)
            {
                var modelFider = new ElShellBusFider(child);
                if (child.FiderType == FiderTypeEnum.INPUT_FIDER && child.GetChildren<CaeFider>().Count > 0)
                    modelFider.IsSubInput = true;
                structureItem.Fiders.Add(modelFider);
            }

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

        protected override double BoardSizeX
        {
            get { return Db.DbWidth; }
        }

        protected override double BoardSizeY
        {
            get { return Db.DbDepth; }
        }

        public override Enum Image
        {
            get { return ElectricaImages.RailBoard; }
        }
    }
}

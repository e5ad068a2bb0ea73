/*
 * Models a rail-type module board whose type, size, shell name and protection degree come from a
 * DbElModuleBoard record. The record id is exposed to the property grid through DbIdPrp, with an
 * editor button for choosing another record. Feeder numbering walks the whole feeder tree through
 * RenumberGroups and the recursive RenumberGroup, which share three counter fields.
 * GetShellStructure asks the shell bus builder resolved in the constructor for the feeders and
 * wraps each one, flagging local feeders that hold feeder children.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Text;

using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.ESN.Equipment.Boards;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;

using PropertyAttribute = Prisarix.Reflection.PropertyAttribute;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica
{
	[Obsolete]
	[SpecTable(Text = ElsLocalizationDictionary.MountingBoard, Category = ElsLocalizationDictionary.Boards)]
	[DocSubPattern(SchemaName = "SpecificationStandartBoardPattern", Text = ElsLocalizationDictionary.SpecificationString)]
	[UgoType(3091, Text = ElsLocalizationDictionary.ModuleBoard, Version = Version, IsVisibleInUgoEditor = false)]
	internal sealed class ElModuleBoard : ElBaseBoard
	{
		/// <summary>
		/// Resolved once per board and used only by GetShellStructure.
		/// </summary>
		private readonly IShellBusBuilder _shellBusBuilder;
		public const int Version = 34;

		public ElModuleBoard(IAcadNet net) : base(net)
		{
			Label = ElsLocalizationDictionary.Boards.GetLocalizedString();

			// The shell bus builder must be registered; resolving throws otherwise.
			_shellBusBuilder = CwPlatform.ResolveNotNull<IShellBusBuilder>();
		}

		[SpecField(Text = PlatformLocalizationDictionary.Type)]
		public DbElModuleBoard? Db => DbRef as DbElModuleBoard;

		protected override IDbObject EmptyDbRef()
		{
			return DbElModuleBoard.EmptyObjRef;
		}


		public override Type GetBoardDbType()
		{
			return typeof(DbElModuleBoard);
		}

		public override ElBoardType GetBoardType()
		{
			// Fixed for this class; the record does not affect it.
			return ElBoardType.RAIL_TYPE;
		}

		protected override string GetTooltipString()
		{
			var tooltip = new StringBuilder();

			tooltip.AppendFormat(ElsLocalizationDictionary.MountingBoardToolTip.GetLocalizedString(), TitleName);
			tooltip.AppendLine();

			tooltip.AppendFormat(WireCommonLocalizationDictionary.TypeLocalizationString.GetLocalizedString(), Db.DbName);
			tooltip.AppendLine();

			tooltip.AppendFormat(ElsLocalizationDictionary.MountingHeighLocalizationString.GetLocalizedString(), MountingHeight);

			return tooltip.ToString();
		}

		/// <summary>
		/// Property grid wrapper over DbId; RefreshProperties.All makes the grid reread every
		/// property after a new id is chosen, so values read from the record are shown again.
		/// </summary>
		[PropertyOrder(110)]
		[Property(Text = PlatformLocalizationDictionary.Type, Category = PlatformLocalizationDictionary.Other, HasResetMenuItem = true, ReadOnly = false)]
		[PropPageButton(Text = PlatformLocalizationDictionary.Type, Icon = Images.SenseAllFlangeButtonIcon, HandlerType = typeof(DbIdEditorButtonHandler))]
		[RefreshProperties(RefreshProperties.All)]
		[Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
		public int DbIdPrp
		{
			get => DbId;
			set => DbId = value;
		}

		public Type DbIdPrpType
		{
			// A new empty reference is created on each get only to report its runtime type.
			get { return EmptyDbRef().GetType(); }
		}


		public override List<IPort> ShellFilling => GetChildren<IPort, ElFider>();

		/// <summary>
		/// Counters live in fields so the recursive numbering shares them across the whole feeder
		/// tree; the reset at the start of RenumberGroups is what keeps repeated runs from
		/// continuing old numbers.
		/// </summary>
		private int _counterIn;
		private int _counterSec;
		private int _counterOut;

		public override void RenumberGroups(string prefix)
		{
			_counterIn = 0;
			_counterSec = 0;
			_counterOut = 0;

			// Only top-level ContentList feeders start the recursion; nested feeders are reached
			// through RenumberGroup.
			foreach (var item in ContentList)
			{
				if (item is ElFider fider)
				{
					RenumberGroup(fider, prefix);
				}
			}
		}

		private void RenumberGroup(ElFider group, string prefix)
		{
			// The recursion ends at a feeder with no ElFider children.
			var children = group.GetChildren<ElFider>();

			// Children are numbered before their parent, so nested feeders take lower numbers than
			// the group holding them.
			foreach (var item in children)
			{
				RenumberGroup(item, prefix);
			}

			// Tracing a Local group that holds two Local children: the children take "1" and "2",
			// then the group takes "3". A feeder type outside these three cases keeps its old
			// GroupNumber.
			switch (group.FiderType)
			{
				case DbFider.FiderTypeEnum.Local:
					{
						_counterIn++;
						group.GroupNumber = _counterIn.ToString();

						break;
					}
				case DbFider.FiderTypeEnum.Abp:
					{
						// Automatic-transfer feeders with child groups and leaf ones both use the
						// outgoing counter and the prefix, so their numbers form one series.
						_counterOut++;
						// With an empty prefix this is plain "1", "2", and so on.
						group.GroupNumber = $"{prefix}{_counterOut}";

						break;
					}
				case DbFider.FiderTypeEnum.Info:
					{
						_counterSec++;
						group.GroupNumber = _counterSec.ToString();

						break;
					}
			}
		}


		public override List<ICaeFider> InputFiders
		{
			get
			{
				var result = new List<ICaeFider>();

				// Only direct content items are checked, so local feeders nested inside groups are
				// not listed as inputs.
				foreach (var item in ContentList)
				{
					if (item is CaeFider { FiderType: DbFider.FiderTypeEnum.Local } fider)
					{
						result.Add(fider);
					}
				}

				return result;
			}
		}

		public override List<ElShellBusStructure> GetShellStructure()
		{
			var result = new List<ElShellBusStructure>();

			var structure = new ElShellBusStructure();

			// The wrapped feeders keep the order in which the builder returns them.
			var fiders = _shellBusBuilder.GetShellFidersStructure(this);

			foreach (var fider in fiders)
			{
				var subStructure = new ElShellBusFider(fider);

				// A local feeder with feeder children is marked as a sub-input of the shell bus.
				if (fider.FiderType == DbFider.FiderTypeEnum.Local && fider.GetChildren<CaeFider>().Any())
				{
					subStructure.IsSubInput = true;
				}

				structure.Fiders.Add(subStructure);
			}

			// The result always holds exactly one structure, even when the builder returns no
			// feeders.
			result.Add(structure);

			return result;
		}


		public override string ShellDbName => Db.DbName;

		/// <summary>
		/// Falls back to an empty string when the record has no protection degree.
		/// </summary>
		public override string ShellIpName => Db.DbSafeDegree != null ? Db.DbSafeDegree.Degree : string.Empty;

		public override bool IsCanAddToObj => true;
		
		/// <summary>
		/// The board's X size is the record's width and its Y size is the record's depth.
		/// </summary>
		protected override double BoardSizeX => Db.DbWidth;

		protected override double BoardSizeY => Db.DbDepth;


		public override Enum Image => ElectricaImages.ModuleBoard;
	}
}

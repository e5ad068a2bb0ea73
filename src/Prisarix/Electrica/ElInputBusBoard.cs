/*
 * Models an input bus board whose feeders sit in its content list and whose type comes from a
 * DbElInputBusBoard record. It builds a three-line tooltip, numbers its top-level feeders by type,
 * reports local feeders as inputs and describes its feeders as one shell bus structure.
 * RenumberShellGroups only forwards to RenumberGroups, so both give the same numbers.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica
{
	[Obsolete]
	[SpecTable(Text = ElsLocalizationDictionary.Bus, Category = ElsLocalizationDictionary.Boards)]
	[UgoType(3034, Text = ElsLocalizationDictionary.InputsBusBoard, Version = Version, IsVisibleInUgoEditor = false)]
	internal sealed class ElInputBusBoard : ElInputBoard, IFiderBus
	{
		/// <summary>
		/// Also fed into the UgoType attribute above as the UGO version.
		/// </summary>
		public const int Version = 34;

		public ElInputBusBoard(IAcadNet net) : base(net)
		{
		}

		[SpecField(Text = PlatformLocalizationDictionary.Type)]
		public DbElInputBusBoard? Db => DbRef as DbElInputBusBoard;

		protected override IDbObject EmptyDbRef()
		{
			return DbElInputBusBoard.EmptyObjRef;
		}


		public override System.Type GetBoardDbType()
		{
			return typeof(DbElInputBusBoard);
		}

		public override Enum Image => ElectricaImages.ImgElInputAprBoard;


		protected override string GetTooltipString()
		{
			// The title, the record's type name and the mounting height fill three lines; the last
			// line has no trailing newline.
			var tooltip = new StringBuilder();

			tooltip.AppendFormat(ElsLocalizationDictionary.BusBoardToolTip.GetLocalizedString(), TitleName);
			tooltip.AppendLine();

			tooltip.AppendFormat(WireCommonLocalizationDictionary.TypeLocalizationString.GetLocalizedString(), Db.DbName);
			tooltip.AppendLine();

			tooltip.AppendFormat(ElsLocalizationDictionary.MountingHeighLocalizationString.GetLocalizedString(), MountingHeight);

			return tooltip.ToString();
		}

		/// <summary>
		/// Each feeder type keeps its own counter starting at 1 in content order; only
		/// automatic-transfer feeders get the prefix, e.g. prefix "A" gives "A1", "A2". Other
		/// feeder types are left unchanged.
		/// </summary>
		public override void RenumberGroups(string prefix)
		{
			// The counters are locals, so each call starts again from 1, and only direct
			// ContentList items are numbered, never feeders nested inside them. For example,
			// content Local, Abp, Local, Info with prefix "A" gives "1", "A1", "2", "1".
			var counterLocal = 0;
			var counterSec = 0;
			var counterAbp = 0;

			foreach (var item in ContentList)
			{
				if (item is ElFider outFider)
				{
					switch (outFider.FiderType)
					{
					case DbFider.FiderTypeEnum.Local:
						counterLocal++;
						outFider.GroupNumber = counterLocal.ToString();
						break;

					case DbFider.FiderTypeEnum.Abp:
						counterAbp++;
						// The counter is appended to the prefix as text, so an empty prefix gives
						// plain "1", "2".
						outFider.GroupNumber = prefix + counterAbp;
						break;

					case DbFider.FiderTypeEnum.Info:
						counterSec++;
						outFider.GroupNumber = counterSec.ToString();
						break;
					}
				}
			}
		}

		public override bool IsCanAddToObj => true;
		public override bool IsCanReplaceObj => true;

		public override List<ICaeFider> InputFiders
		{
			get
			{
				// A new list is built on each get, in content order; it is empty when no local
				// feeder is present.
				var result = new List<ICaeFider>();

				foreach (var item in ContentList)
				{
					// Only local feeders count as inputs.
					if (item is CaeFider { FiderType: DbFider.FiderTypeEnum.Local } fider)
					{
						result.Add(fider);
					}
				}

				return result;
			}
		}

		public void RenumberShellGroups()
		{
			// Shell numbering uses the same scheme with no prefix.
			RenumberGroups(string.Empty);
		}

		public override List<IPort> ShellFilling => GetChildren<IPort, ElFider>();

		/// <summary>
		/// Always returns one structure holding every feeder child.
		/// </summary>
		public override List<ElShellBusStructure> GetShellStructure()
		{
			var result = new List<ElShellBusStructure>();

			var structure = new ElShellBusStructure();

			// CaeFider children are collected here directly rather than through a shell bus
			// builder; the false flag goes unchanged to AppendFiders.
			var shellFiders = GetChildren<CaeFider>();

			structure.AppendFiders(shellFiders, false);

			result.Add(structure);

			return result;
		}
	}
}

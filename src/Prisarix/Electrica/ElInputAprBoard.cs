/*
 * Models an input board whose children are incoming fiders and up to two ElResistReactor objects,
 * each of which holds outgoing ElFider children. The board works out which outgoing ports follow a
 * given fider and whether a fider sits on the left or right reactor. It also renames reactors and
 * their fiders in order. The reactor list is rebuilt from the children on every access, so index 0
 * and index 1 mean the first and second reactor found at that moment.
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
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.Electrica
{
	[Obsolete]
	[SpecTable(Text = ElsLocalizationDictionary.Board, Category = ElsLocalizationDictionary.Boards)]
	[UgoType(3054, Text = ElsLocalizationDictionary.InputsAprFiderBoard, Version = Version, IsVisibleInUgoEditor = false)]
	internal sealed class ElInputAprBoard : ElInputBoard
	{
		public const int Version = 34;

		public ElInputAprBoard(IAcadNet net) : base(net)
		{
		}

		[SpecField(Text = PlatformLocalizationDictionary.Type)]
		public DbElInputAprBoard? Db => DbRef as DbElInputAprBoard;

		protected override IDbObject EmptyDbRef()
		{
			return DbElInputAprBoard.EmptyObjRef;
		}

		public override Type GetBoardDbType()
		{
			return typeof(DbElInputAprBoard);
		}

		protected override string GetTooltipString()
		{
			var tooltip = new StringBuilder();

			tooltip.AppendFormat(ElsLocalizationDictionary.BusAprBoardToolTip.GetLocalizedString(), TitleName);
			tooltip.AppendLine();

			tooltip.AppendFormat(WireCommonLocalizationDictionary.TypeLocalizationString.GetLocalizedString(), Db.DbName);
			tooltip.AppendLine();

			tooltip.AppendFormat(ElsLocalizationDictionary.MountingHeighLocalizationString.GetLocalizedString(), MountingHeight);

			return tooltip.ToString();
		}

		public override Enum Image => ElectricaImages.ImgElInputAprBoard;

		/// <summary>
		/// Further objects can be added only while fewer than two reactors exist, so the third
		/// reactor is refused.
		/// </summary>
		public override bool IsCanAddToObj
		{
			get
			{
				if (Reactors.Count >= 2)
				{
					return false;
				}

				return true;
			}
		}

		public override bool IsCanReplaceObj => true;

		/// <summary>
		/// Collects each item of ContentList that is a CaeFider, keeping list order.
		/// </summary>
		public override List<ICaeFider> InputFiders
		{
			get
			{
				var result = new List<ICaeFider>();

				foreach (var item in ContentList)
				{
					if (item is CaeFider fider)
					{
						result.Add(fider);
					}
				}

				return result;
			}
		}

		public List<ElResistReactor> Reactors => GetChildren<ElResistReactor>();

		/// <summary>
		/// Reactors are numbered from 1, and fiders are numbered from 1 again within each reactor.
		/// For example, the third fider of the second reactor becomes OUT 2-3.
		/// </summary>
		public override void RenumberGroups(string prefix)
		{
			var counter = 1;

			foreach (var reactor in Reactors)
			{
				var acadReactor = reactor as AcadObject;

				acadReactor.TitleName = string.Format(ElsLocalizationDictionary.ResistReactorHeader.GetLocalizedString(), counter.ToString());
				var subCounter = 1;

				foreach (var item in acadReactor.ContentList)
				{
					if (item is ElFider fider)
					{
						fider.TitleName = $@"OUT {counter}-{subCounter}";
						subCounter++;
					}
				}

				counter++;
			}
		}

		/// <summary>
		/// When currentFider is the ElFider that GetChild returns for the board, the outgoing ports
		/// come from the first reactor. Any other fider maps to the second reactor. If the needed
		/// reactor is missing, the result is an empty list.
		/// </summary>
		public List<IPort> GetOutputFiders(ElFider currentFider)
		{
			if (GetChild<ElFider>() == currentFider)
			{
				var resistReactor = GetChild<ElResistReactor>();

				if (resistReactor == null)
				{
					return [];
				}

				return resistReactor.GetChildren<IPort>(typeof(ElFider));
			}
			else
			{
				if (Reactors.Count < 2)
				{
					return [];
				}

				return Reactors[1].GetChildren<IPort>(typeof(ElFider));
			}
		}

		/// <summary>
		/// A fider counts as left when it is the only fider of the first reactor or the first of
		/// exactly two. If that reactor holds three fiders, none of them counts as left.
		/// </summary>
		public bool IsLeftFider(ElFider mainFider)
		{
			var reactor = GetChild<ElResistReactor>();

			if (Reactors.Count == 0)
			{
				return false;
			}

			var reactorChildren = Reactors[0].GetChildren<ElFider>();

			if (reactorChildren.Count == 1 && mainFider == reactorChildren[0])
			{
				return true;
			}

			if (reactorChildren.Count == 2 && reactorChildren[0] == mainFider)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Mirrors IsLeftFider on the second reactor, accepting its only fider or the second of
		/// two. It requires exactly two reactors.
		/// </summary>
		internal bool IsRightFider(ElFider mainFider)
		{
			if (Reactors.Count != 2)
			{
				return false;
			}

			var reactorChildren = Reactors[1].GetChildren<ElFider>();

			if (reactorChildren.Count == 1 && mainFider == reactorChildren[0])
			{
				return true;
			}

			if (reactorChildren.Count == 2 && mainFider == reactorChildren[1])
			{
				return true;
			}

			return false;
		}

		public override List<IPort> ShellFilling => [];
	}
}

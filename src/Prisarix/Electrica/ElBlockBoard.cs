/*
 * Models a board built from blocks. It flattens its blocks, each followed by its child blocks,
 * into one ordered list, and numbers blocks and feeders in that order. It also collects input
 * feeders and splits its feeders into shell bus segments. BlockList is rebuilt from ContentList on
 * every access, and BlockFiders and InputFiders are built on top of it. Sizes, names and
 * protection degree are read from the DbElBlockBoard record exposed by Db.
 */
using System.Collections.Generic;

using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Electrica;
using Prisarix.ObjectLib.ESN.Db;
using System;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using System.ComponentModel;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using System.Drawing.Design;
using System.Text;
using Prisarix.Utils;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica
{
	[SpecTable(Text = ElsLocalizationDictionary.ELECTRIC_BOARD, Category = ElsLocalizationDictionary.BOARD)]
	[UgoType(3032, Text = ElsLocalizationDictionary.ELECTRIC_BLOCK_BOARD, Version = Version, IsVisibleInUgoEditor = false)]
	[System.Obsolete]
	internal class ElBlockBoard : ElBaseBoard
	{
		/// <summary>
		/// Resolved once in the constructor; GetShellStructure uses it to get the downstream
		/// feeders of distribution blocks.
		/// </summary>
		private readonly IShellBusBuilder _shellBusBuilder;
		public new const int Version = 34;

		[SpecField(Text = PlatformLocalizationDictionary.DbName)]
		public new DbElBlockBoard Db
		{
			// The as cast yields null when DbRef holds a record of another type.
			get { return DbRef as DbElBlockBoard; }
		}

		protected override IDbObject EmptyDbRef()
		{
			return DbElBlockBoard.EmptyObjRef;
		}

		public override System.Type GetBoardDbType()
		{
			return typeof(DbElBlockBoard);
		}

		public ElBlockBoard(IAcadNet net)
			: base(net)
		{
			Label = ElsLocalizationDictionary.BOARD.GetLocalizedString();
			_shellBusBuilder = CwPlatform.ResolveNotNull<IShellBusBuilder>();
		}

		/// <summary>
		/// Gives consecutive shell numbers from curBlokId in BlockList order, saving each block,
		/// and returns the next free number so numbering can continue elsewhere. For example, 5
		/// with three blocks assigns 5, 6 and 7 and returns 8; with no blocks it returns curBlokId
		/// unchanged.
		/// </summary>
		public int RenumberBlocks(int curBlokId)
		{
			foreach(ElBlock block in BlockList) {
				block.BlockNumberInShell = curBlokId;
				curBlokId++;
				block.SaveMe();
			}

			return curBlokId;

		}
		

		/// <summary>
		/// Shell numbers run from 1 across all blocks, while BlockNumber restarts at 1 for each
		/// purpose. Feeder group numbers are the prefix plus a counter per feeder kind. With prefix
		/// "P", trunk busbars get P1, P2 and spec busbars again start at P1. Power-supply feeders
		/// keep two separate counters, split by whether the parent is a distribution block.
		/// </summary>
		public override void RenumberGroups(string prefix)
		{
            // Нумеруем наши фидера и блоки
            int backbone = 1, gen = 1, specneed = 1, blok = 1;
			foreach (ElBlock block in BlockList)
			{
				block.BlockNumberInShell = blok;
				blok++;
				block.PanelPrefix = prefix;
			    if (block.BlockPurpose == ElBlockPurpose.GENERAL_BLOCK)
			    {
			        block.BlockNumber = backbone;
			        backbone++;
			    }
			    if (block.BlockPurpose == ElBlockPurpose.INPUT_BLOCK)
			    {
			        block.BlockNumber = gen;
			        gen++;
			    }
			    if (block.BlockPurpose == ElBlockPurpose.DISTR_BLOCK)
			    {
			        block.BlockNumber = specneed;
			        specneed++;
			    }
			}

			// Feeders of any other type keep their current group number.
			int backb = 1, empty = 1, prt = 1, genb = 1;
			foreach (ElFider f in BlockFiders)
			{
                // Групповые секции
                if (f.FiderType == DbFider.FiderTypeEnum.TrunkBusbar)
				{
					f.GroupNumber = prefix + backb;
					backb++;
				}
                // Блочные силовые секции
                if (f.FiderType == DbFider.FiderTypeEnum.TrunkBusbarSpec)
                {
                    f.GroupNumber = prefix + prt;
                    prt++;
                }
                // Вводные фидера
                if (f.FiderType == DbFider.FiderTypeEnum.PowerSupply)
				{
				    if (f.IsParentDistrBlock)
				    {
				        f.GroupNumber = prefix + genb;
				        genb++;
				    }
				    else
				    {
				        f.GroupNumber = prefix + empty;
				        empty++;
				    }
				}
			}
		}

		protected override string GetTooltipString()
		{
			var sb = new StringBuilder();
			sb.AppendFormat(ElsLocalizationDictionary.BOARD_NAME.GetLocalizedString(), TitleName);
			sb.AppendLine();
			sb.AppendFormat(WireCommonLocalizationDictionary.DB_NAME.GetLocalizedString(), Db.DbName);
			sb.AppendLine();
			sb.AppendFormat(ElsLocalizationDictionary.FACILITY_MOUNTING_HEIGHT.GetLocalizedString(), MountingHeight);
			return sb.ToString();
		}

		public List<ElBlock> BlockList
		{
			get
			{
			    // Items in ContentList that are not ElBlock are skipped. The list is new on each
			    // call, so changing it does not change the board.
			    var retval = new List<ElBlock>();

			    foreach (IAcadObject obj in ContentList)
			    {
			        var block = obj as ElBlock;
			        if (block == null)
			            continue;
			        retval.Add(block);
			        retval.AddRange(block.ChildBlocks);
			    }

			    return retval;
			}
		}

		public List<ElFider> BlockFiders
		{
			get
			{
			    var retval = new List<ElFider>();
			    foreach (ElBlock bl in BlockList)
			    {
			        foreach (ElFider fider in bl.Fiders)
			        {
			            retval.Add(fider);
			        }
			    }

			    return retval;
			}
		}


		[PropertyOrder(110)]
		[Property(Text = PlatformLocalizationDictionary.Type, Category = PlatformLocalizationDictionary.Other, HasResetMenuItem = true, ReadOnly = false)]
		[PropPageButton(Text = PlatformLocalizationDictionary.Type, Icon = Images.nslbl_default, HandlerType = typeof(DbIdEditorButtonHandler))]
		[RefreshProperties(RefreshProperties.All)]
		[Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
		public int DbIdPrp
		{
			get { return DbId; }
			set { DbId = value; }
		}

		public Type DbIdPrpType
		{
			get { return EmptyDbRef().GetType(); }
		}

		public override ElBoardType GetBoardType()
		{
			return ElBoardType.BLOCK_TYPE;
		}

		public override List<ICaeFider> InputFiders
		{
			get
			{
				var retval = new List<ICaeFider>();
				// BlockList includes child blocks, so input blocks nested under other blocks are
				// searched too; only their power-supply feeders are collected.
				foreach (ElBlock block in BlockList)
				{
					if (block.BlockPurpose == ElBlockPurpose.INPUT_BLOCK)
					{
						foreach (CaeFider fider in block.GetChildren<CaeFider>())
						{
							if(fider.FiderType == DbFider.FiderTypeEnum.PowerSupply )
								retval.Add(fider);
						}
					}
				}
				return retval;
			}
		}

		public override List<IPort> ShellFilling
		{
			get { return GetChildren<IPort, ElBlock>(); }
		}

		/// <summary>
		/// Walks only direct child blocks, wrapping each block's feeders in its opening and closing
		/// borders. A distribution block also appends its downstream feeders and closes the current
		/// segment, so each segment ends at a distribution block. For example, input, distribution,
		/// general gives two segments: the first holds the input and distribution blocks, the
		/// second the general block.
		/// </summary>
		public override List<ElShellBusStructure> GetShellStructure()
		{
			var blocks = new List<ElShellBusStructure>();
			var block = new ElShellBusStructure();
			foreach (ElBlock elBlock in GetChildren<ElBlock>())
			{
				var fiders = elBlock.GetChildren<CaeFider>();

				block.AppendBorder(elBlock, true);
				block.AppendFiders(fiders, elBlock.BlockPurpose == ElBlockPurpose.DISTR_BLOCK);
				block.AppendBorder(elBlock, false);

				// Распределительный блок
				if (elBlock.BlockPurpose == ElBlockPurpose.DISTR_BLOCK)
				{
					var downstream = _shellBusBuilder.GetOutputFiders(elBlock);

					block.AppendFiders(downstream, true);
					blocks.Add(block);
					block = new ElShellBusStructure();
				}
			}

			// Если не был закрыт распредсекцией - все равно добавим
			if (block.Fiders.Count > 0)
				blocks.Add(block);

			return blocks;
		}

		public override string ShellDbName
		{
			get { return Db.DbName; }
		}

		public override string ShellIpName
		{
			get
			{
				// Falls back to an empty string when the record has no protection degree.
				if (Db.DbSafeDegree != null)
					return Db.DbSafeDegree.Degree;
				return string.Empty;
			}
		}

		public override bool IsCanAddToObj
		{
			get { return true; }
		}

		/// <summary>
		/// Board width and depth come straight from the database record.
		/// </summary>
		protected override double BoardSizeX
		{
			get { return Db.DbWidth; }
		}

		protected override double BoardSizeY
		{
			get { return Db.DbDepth; }
		}

		public override Enum Image { get { return ElectricaImages.BlockBoard; } }
	}
}

/*
 * Represents a board block that groups fider objects and maps to a DbElBlock database record. It
 * also acts as a port master and port whose name is the block title. The BlockNumber setter
 * rebuilds that title from PanelPrefix, BlockPurpose and the new number. Group numbers are
 * assigned over the fiders in content order. ReNumberGroupsInBlock does this locally, and a change
 * to BlockPurposeProp asks the owning shell to renumber. ElBlockDbIdSelector gives the DbId editor
 * the same database type that DbIdType reports.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Nets;
using Prisarix.Controls.UI;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Equipment.Boards;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using ACAD = Prisarix.Acad;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica;

/// <summary>
/// Блок щита
/// </summary>
[PublicAPI]
[DbMapType(typeof(DbElBlock))]
[UgoType(3033, Text = ElsLocalizationDictionary.BOARD_BLOCK_034569, Version = Version)]
public sealed class ElBlock : AcadData, IDbSpecificationObject, IFiderBus, IPortMaster, IPort {
	/// <summary>
	/// Версия
	/// </summary>
	public const int Version = 6;

	/// <summary>
	/// Учитывается в спецификации
	/// </summary>
    [ACAD.UgoProperty]
	[Property(Text = PlatformLocalizationDictionary.SCHEMATIC_PAGE_EXPORT_SPECIFICATION, Category = PlatformLocalizationDictionary.OTHER)]
	public bool IsSpec { get; set; } = true;

	/// <summary>
	/// Префикс щита
	/// </summary>
	[ACAD.UgoProperty]
	public string PanelPrefix { get; set; } = string.Empty;

	/// <summary>
	/// The constructor only passes the net to the base. IsSpec, PanelPrefix, SpecCount and both
	/// block numbers keep their initial values (true, empty, 1, 1, 1).
	/// </summary>
	public ElBlock(IAcadNet net) : base(net) {
	}

	private int _blockNumber = 1;

	/// <summary>
	/// Количество объекта
	/// </summary>
	public double SpecCount { get; set; } = 1;

	/// <summary>
	/// Порядковый номер блока в щите
	/// </summary>
	[ACAD.UgoProperty]
	public int BlockNumberInShell { get; set; } = 1;

	/// <summary>
	/// Ссылка на объект БД
	/// </summary>
	[SpecField(Text = PlatformLocalizationDictionary.CONNECTION_STATUS)]
	public DbElBlock Db => DbRef as DbElBlock;

	/// <summary>
	/// Возвращает другой объект без ссылки на БД
	/// </summary>
	protected override IDbObject EmptyDbRef() {
		return DbElBlock.EmptyObjRef;
	}

	[ACAD.UgoProperty]
	[Property(Text = PlatformLocalizationDictionary.CONNECTION_STATUS, Category = PlatformLocalizationDictionary.DESCRIPTION, HasResetMenuItem = true, ReadOnly = false)]
	[PropPageButton(Text = PlatformLocalizationDictionary.CONNECTION_STATUS, Icon = Images.connector, HandlerType = typeof(BusTypeDbIdChangerButtonHandler))]
	[RefreshProperties(RefreshProperties.All)]
    [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(DbIdConverterWithSelector<ElBlockDbIdSelector>))]
    [NotEditableId]
    public int DbId { get; set; }

	/// <summary>
    /// Возвращает тип подключения DbId.
    /// </summary>
    public Type DbIdType => EmptyDbRef().GetType();

    /// <summary>
	/// Возвращает внутренний ключ объекта для БД
	/// </summary>
	/// <returns></returns>
	protected override int GetDbId() {
		// Returns the DbId property as the key, so the value edited in the property grid is the
		// one handed to the base.
		return DbId;
	}
	/// <summary>
	/// Отнумеровывает в блоке группы и возвращает следующее значение начала нумерации
	/// </summary>
	public int ReNumberGroupsInBlock(int start) {
		// Only ElFider objects in ContentList receive numbers, in content order. Other content is
		// skipped and uses up no number.
		foreach (IAcadObject obj in ContentList) {
			if (obj is ElFider fider) {
				// Post-increment writes the current value and then advances it: start 5 with three
				// fiders gives groups "5", "6" and "7".
				fider.GroupNumber = (start++).ToString();
			}
		}

		// Returns the next free number (8 in that example) so that numbering can continue in
		// another block. With no fiders, start comes back unchanged.
		return start;
	}

	/// <summary>
	/// Порядковый номер блока
	/// </summary>
	[ACAD.UgoProperty]
	public int BlockNumber {
		get => _blockNumber;
		set {
			_blockNumber = value;
			// The title uses a localized format chosen by BlockPurpose, filled with PanelPrefix
			// and the new number. For any other purpose, TitleName is left as it was. Both
			// PanelPrefix and BlockPurpose are read at this moment, so set them before
			// BlockNumber.
			switch (BlockPurpose) {
				case ElBlockPurpose.OUTPUT_BLOCK:
					TitleName = string.Format(ElsLocalizationDictionary.BLOCK_BLOCK_009185.GetLocalizedString(), PanelPrefix, value);
					break;
				case ElBlockPurpose.INPUT_BLOCK:
					TitleName = string.Format(ElsLocalizationDictionary.CIRCUIT_BREAKER_SPECIFICATION_004778.GetLocalizedString(), PanelPrefix, value);
					break;
				case ElBlockPurpose.DISTR_BLOCK:
					TitleName = string.Format(ElsLocalizationDictionary.BOARD_BLOCK_009179.GetLocalizedString(), PanelPrefix, value);
					break;
			}
		}
	}
	/// <summary>
	/// Уточнение назначения блока
	/// </summary>
	[ACAD.UgoProperty]
	public ElBlockPurpose BlockPurpose { get; set; }

	/// <summary>
	/// Уточнение назначения блока (свойство)
	/// </summary>
	[Property(Text = ElsLocalizationDictionary.BOARD_BLOCK_015746, Category = PlatformLocalizationDictionary.OTHER)]
	public ElBlockPurpose BlockPurposeProp {
		get => BlockPurpose;
		set {
			// Changing the purpose in the property grid asks the owning shell to renumber all its
			// groups. When MainOwner is not a shell, the null-conditional call does nothing.
			BlockPurpose = value;
			((IFidersShell)(MainOwner as IShell))?.RenumberGroups(string.Empty);
		}
	}

	public bool IsCanAddToObj => true;
	public bool IsCanRemoveObj => true;
	public bool IsCanUpObj => true;
	public bool IsCanDownObj => true;
	public bool IsCanReplaceObj => true;

	public List<ElBlock> ChildBlocks {
		get {
			// Collects the blocks that each fider of this block reports, appended in fider order.
			List<ElBlock> children = [];
			foreach (var f in Fiders) {
				children.AddRange(f.ChildBlocks);
			}

			return children;
		}
	}

	public List<ElFider> Fiders {
		get {
			// Builds a new list on each read, so adding to or removing from it does not change the
			// block's content.
			List<ElFider> result = [];
			foreach(IAcadObject obj in ContentList) {
				if (obj is ElFider f) {
					result.Add(f);
				}
			}

			return result;
		}
	}

	public void RenumberShellGroups() {
		((IFidersShell)(MainOwner as IShell))?.RenumberGroups(string.Empty);
	}

	public override Enum Image {
		get {
			return ElectricaImages.Block;
		}
	}

	public bool IsSectionBlock {
		get {
			var fiders = GetChildren<ElFider>();
			// Counts as a section block only when it holds exactly one fider and that fider is a
			// section phantom. Zero fiders or several fiders give false.
			if (fiders.Count != 1) {
				return false;
			}

			if (fiders[0].FiderType != DbFider.FiderTypeEnum.SECTION_PHANTOM) {
				return false;
			}

			return true;
		}
	}

	List<IPort> IPortMaster.PortList => GetChildren<IPort, ElFider>();

	bool IPortMaster.IsDictate => false;

	bool IPortMaster.IsPortExpandable => true;

	/// <summary>
	/// The port label and the port name both return TitleName, so they follow the text last built
	/// by the BlockNumber setter.
	/// </summary>
	string IPort.OutLabel => TitleName;

    List<IPortSlave> IPort.Slaves => [];

    string IPort.GetPortName() {
		return TitleName;
	}

	void IPort.AddSlave(List<IAcadMasterSlaveObject> slaveList) {

	}

	void IPort.Remove(List<IAcadMasterSlaveObject> objList) {

	}

	ConnectHighlightInfo IPort.GetHighlightInfo() {
		return new ConnectHighlightInfo();
	}

	/// <summary>
	/// Для объектов с составом возвращает объекты дочерних объектов спецификации
	/// </summary>
	/// <returns></returns>
	public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo) {
		return [];
	}
}

public class ElBlockDbIdSelector : IObjectTypeSelector {
    public Type SelectType() {
        // Gives the DbId editor the runtime type of the empty DbElBlock reference, matching
        // ElBlock.DbIdType.
        return DbElBlock.EmptyObjRef.GetType();
    }
}

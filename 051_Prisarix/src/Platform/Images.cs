#pragma warning disable SA1600
namespace Prisarix.Platform;

public enum Images
{
	/// <summary>
	/// Only About is numbered; every later member counts up from it. Inserting one shifts all
	/// values after it, for example CompressGraphic is 75 as written.
	/// </summary>
	About = 0,
	Unknown,
	Blank,
	Add,
	Erase,
	Up,
	Down,
	LargeIcon,
	SmallIcon,
	Details,
	Folder,
	FolderOpen,
	Save,
	SaveAll,
	OpenFile,
	Delete,
	Table,
	Copy,
	Sort,
	Categorize,
	Properties,
	DbBarrel,
	DbBarrels,
	Krug,
	NewFolder,
	NewFile,
	Update,
	Paste,
	SychronizeList,
	Calculator,
	PrimaryKey,
	AddTable,
	AddPrimaryKey,
	AddColumn,
	AddRelation,
	AddChildRelation,
	Children,
	Column,
	TableRelation,
	ListBullets,
	DB,
	AddDb,
	undo,
	redo,
	UnknownGreen,
	UnknownRed,
	UnknownBlue,
	Library,
	UtilityUnit,
	UtilitySet,
	Edit,
	Good,
	Specification,
	Calc,
	TreeView,
	String,
	Notes,
	Edit2,
	Qwestion,
	Gear,
	ToolBox,
	fault,
	NotChecked,
	refresh,
	PropertiesBd,
	DragDropArea,
	Eye,
	DbContextMenuDeleteItem,

	DbContextMenuExportToExcel,

	DbContextMenuAddCopy,

	PickData,

	AdvancedOptions,
	
	ErrorProp,
	
	graf,

	point,

	CompressGraphic,

	/// <summary>
	/// A closed folder, the counterpart of <see cref="FolderOpen"/>.
	/// </summary>
	FolderClose,

	/// <summary>
	/// Items sorted into categories.
	/// </summary>
	Categorized,

	/// <summary>
	/// An item with no image of its own.
	/// </summary>
	DefaultItem
}

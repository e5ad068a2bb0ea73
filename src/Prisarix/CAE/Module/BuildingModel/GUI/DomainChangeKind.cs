namespace Prisarix.CAE.Module.BuildingModel.GUI;

/// <summary>
/// Lists the kinds of change a wizard item can report for a domain property.
/// </summary>
public enum DomainChangeKind
{
	None,
	TextChanged,

	OrderChanged,

	StructureChanged,

	// Other names the contributors give to the same kinds.

	/// <summary> Nothing to redo in the tree (the property grid shows the object itself). </summary>
	NoAction = None,
	PropertyGrid = None,

	/// <summary> The node's caption changed: its text is refreshed in the model trees. </summary>
	Rename = TextChanged,
	ObjectModelTree = TextChanged,
	SystemModelTree = TextChanged,

	/// <summary> The node's place among its siblings may have changed: they are sorted again. </summary>
	Reshape = OrderChanged,

	/// <summary> The node moves under another parent: the contributor rebuilds its part of the tree. </summary>
	Reparent = StructureChanged,
	ObjectModelTreeRebuild = StructureChanged,
}

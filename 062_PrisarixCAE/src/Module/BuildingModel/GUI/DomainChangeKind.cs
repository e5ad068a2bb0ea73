namespace Prisarix.CAE.Module.BuildingModel.GUI;

/// <summary>
/// Lists the kinds of change a wizard item can report for a domain property.
/// </summary>
public enum DomainChangeKind
{
	None,
	TextChanged,

	OrderChanged,

	StructureChanged
}

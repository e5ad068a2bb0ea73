/*
 * Enumerates the results a plan-name check can report, from None through FileNameIsTooLarge.
 */
namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.Enums;

public enum PlanNameValidationStatus
{
	None,
	Empty,
	InvalidCharacters,
	FileExists,
	DocumentExists,
	FileNameIsTooLarge
}

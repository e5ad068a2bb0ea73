namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.Interfaces;

/// <summary>
/// Проверяет валидность введённого значения масштаба.
/// </summary>
public interface IScaleValidationService
{
	/// <summary>
	/// Takes the raw text the user typed, before it is parsed into a number.
	/// </summary>
	bool IsScaleValid(string scale);
}

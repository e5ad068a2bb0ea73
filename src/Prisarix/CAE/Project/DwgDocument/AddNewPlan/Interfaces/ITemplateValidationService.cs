namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.Interfaces;

/// <summary>
/// Проверяет валидность пути до шаблона.
/// </summary>
public interface ITemplateValidationService
{
	/// <summary>
	/// Checks a template path before a plan is created from it.
	/// </summary>
	bool IsTemplateValid(string path);
}

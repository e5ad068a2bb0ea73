namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.Interfaces;

/// <summary>
/// Сервис для выбора шаблона.
/// Отображает диалоговое окно выбора шаблона.
/// </summary>
public interface ITemplateSelector
{
	/// <summary>
	/// Receives the current template, which the dialog can start from.
	/// </summary>
	string SelectTemplate(string currentTemplate);
}

using System;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
///     Краткие формы запросов к диалогам.
/// </summary>
public static class ProjectEditorDialogsExtensions
{
	/// <summary>
	///     Предупреждает, что имя не принято — пустое имя отличается от занятого.
	/// </summary>
	/// <param name="dialogs">
	///     Диалоги.
	/// </param>
	/// <param name="name">
	///     Имя, с которым ничего не вышло.
	/// </param>
	/// <param name="taken">
	///     Текст о занятом имени.
	/// </param>
	public static void WarnNameRefused(
		this IProjectEditorDialogs dialogs,
		string? name,
		AsuProjectEditorLocalizationDictionary taken)
	{
		ArgumentNullException.ThrowIfNull(dialogs);

		// Blank or whitespace-only names get the generic "enter values" text, because saying the
		// name is taken would be wrong for them.
		dialogs.ShowWarning(string.IsNullOrWhiteSpace(name)
			? PlatformLocalizationDictionary.УкажитеЗначения.GetLocalizedString()
			: string.Format(taken.GetLocalizedString(), name.Trim()));
	}
}

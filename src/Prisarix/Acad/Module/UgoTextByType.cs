using System;
using System.Reflection;

namespace Prisarix.Acad.Module;

/// <summary>
/// Finds display text for a type: the localized UgoTypeAttribute text, then the TypeAttribute text,
/// then a fallback.
/// </summary>
public static class UgoTextByType
{
	/// <summary>
	/// Helper method for text building. <br />
	///  1. Try get <see cref="UgoTypeAttribute.Text"/> using <see cref="Prisarix.Platform.Localization.LocalizationManager.Localize(object)"/> <br />
	///  2. Try get Text from <see cref="Prisarix.Reflection.TypeAttribute.Text"/> using <see cref="Prisarix.Platform.Localization.LocalizationManager.Localize(object)"/> <br />
	///  3. Return defaultText or <see cref="Type.Name"/> if defaultText not set.
	/// </summary>
	/// <param name="type"></param>
	/// <param name="defaultText"></param>
	/// <returns></returns>
	public static string GetUgoTypeText(this Type type, string defaultText = null)
	{
		// An empty defaultText counts as unset, so the type name is used.
		string reserveText = string.IsNullOrEmpty(defaultText) ? type.Name : defaultText;
		// Get attributes
		UgoTypeAttribute ugoAttribute = type.GetCustomAttribute<UgoTypeAttribute>();
		Prisarix.Reflection.TypeAttribute attribute = type.GetCustomAttribute<Prisarix.Reflection.TypeAttribute>();
		// 1
		if (ugoAttribute != null)
		{
			string localizedText = Platform.Localization.LocalizationManager.Localize(ugoAttribute.Text);
			if (!string.IsNullOrEmpty(localizedText)) {
				return localizedText;
			}
		}
		// 2
		if (attribute != null)
		{
			string localizedText = Platform.Localization.LocalizationManager.Localize(attribute.Text);
			if (!string.IsNullOrEmpty(localizedText)) {
				return localizedText;
			}
		}
		// 3
		return reserveText;
	}
}

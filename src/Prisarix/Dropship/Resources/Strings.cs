using System.Globalization;
using System.Resources;

namespace Prisarix.Dropship.Resources;

/// <summary>
/// Localized strings of the dropship add-in. Each is looked up in the assembly's
/// Prisarix.Dropship.Resources.Strings resources for <see cref="Culture"/>; when the assembly
/// carries no such resources, the built-in Russian text is used.
/// </summary>
public static class Strings
{
	private static readonly ResourceManager ResourceManager =
		new("Prisarix.Dropship.Resources.Strings", typeof(Strings).Assembly);

	/// <summary>
	/// The culture to look the strings up for; null means the current UI culture.
	/// </summary>
	public static CultureInfo? Culture { get; set; }

	/// <summary>
	/// The name of the add-in's ribbon tab and of its panel.
	/// </summary>
	public static string ИнженерныйBim => Get(nameof(ИнженерныйBim), "Инженерный BIM");

	private static string Get(string name, string fallback)
	{
		try
		{
			return ResourceManager.GetString(name, Culture) ?? fallback;
		}
		catch (MissingManifestResourceException)
		{
			return fallback;
		}
	}
}

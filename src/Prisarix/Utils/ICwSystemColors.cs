/*
 * Converts between CwColor values and color name strings.
 */
using Prisarix.Platform.IO;


namespace Prisarix.Utils;

public interface ICwSystemColors
{
	CwColor ConvertToColor(string colorName);

	string ConvertToString(CwColor color);

	string GetDefinedColorName(CwColor cwColor);

}

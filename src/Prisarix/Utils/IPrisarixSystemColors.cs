/*
 * Supplies four system colors as CwColor values.
 */
namespace Prisarix.Utils;

public interface IPrisarixSystemColors
{
	CwColor ControlTextBrushColor
	{
		get;
	}

	CwColor WindowTextColor
	{
		get;
	}

	CwColor ControlTextColor
	{
		get;
	}

	CwColor WindowColor
	{
		get;
	}
}

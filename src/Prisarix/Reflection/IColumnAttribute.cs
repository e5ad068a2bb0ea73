/*
 * Describes a table column: header text, position, width, word wrap, and a read-only flag that
 * says whether it is serialized.
 */
namespace Prisarix.Reflection;

public interface IColumnAttribute
{
	string Text { get; set; }

	int ColumnNumber { get; set; }

	int Width { get; set; }

	bool WordWrap { get; set; }


	bool Serialize { get; }
}

using Prisarix.Data;
using Prisarix.Reflection;

namespace Prisarix.ASU.ProjectEditor.Nodes;

/// <summary>
/// The record a grid value stands for. A grid value may be an
/// <see cref="IObjectTypeDescriptor"/> box around the record.
/// </summary>
internal static class GridValue
{
	public static IDbObject? RecordOf(object value)
	{
		// Unwraps one box only; anything that is not a database object, boxed or not, gives null.
		var raw = value is IObjectTypeDescriptor box ? box.Object : value;

		return raw as IDbObject;
	}
}

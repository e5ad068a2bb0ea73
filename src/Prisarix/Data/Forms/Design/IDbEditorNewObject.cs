/*
 * Pairs a parameterless selector returning an object with a control that produces one per object.
 */
using System.Windows.Forms;

namespace Prisarix.Data.Forms.Design;

public interface IDbEditorNewObject
{
	object Select();
}
public interface IEditorNewObjectControl
{
	IDbEditorNewObject GetSelector<TD>(object obj) where TD : IDbEditorNewObject;
}

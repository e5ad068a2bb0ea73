/*
 * Same selector-and-control pair, except Select takes an object argument.
 */
namespace Prisarix.Data.Forms.Design;

public interface IDbEditorNewObjectFiltred
{
	object Select(object obj);
}
public interface IObjectFiltredControl
{
	IDbEditorNewObjectFiltred GetSelector<TD>(object obj) where TD : IDbEditorNewObjectFiltred;
}

/*
 * Three scopes of objects to explode: all, model and decoration, or model only.
 */
namespace Prisarix.CAE.Module.DwgExploder;

public enum ExplodeObjects
{
	All,
	ModelAndDecoration,
	Model
}

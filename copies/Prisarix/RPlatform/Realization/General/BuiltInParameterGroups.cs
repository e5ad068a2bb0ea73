/*
 * Implements IBuiltInParameterGroups with an empty body, adding no members of its own.
 */
using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General;

internal sealed class BuiltInParameterGroups : IBuiltInParameterGroups
{
}

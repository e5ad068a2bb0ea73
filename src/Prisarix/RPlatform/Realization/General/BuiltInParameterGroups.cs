/*
 * Implements IBuiltInParameterGroups without declaring any member or state.
 */
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
    sealed class BuiltInParameterGroups : IBuiltInParameterGroups
    {

    }
}

using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
    /// <summary>
    /// A parameter's definition; for a built-in parameter its id is the built-in number.
    /// </summary>
    internal sealed class RevitDefinition : IRevitDefinition
    {
        public RevitDefinition(Definition definition)
        {
            Guard.ThrowIf.Argument.IsNull(definition, nameof(definition));
            Definition = definition;
        }

        public Definition Definition { get; }

        /// <summary>
        /// The built-in parameter's id, or the invalid id for a shared or project parameter.
        /// </summary>
        public RevitElementId BuiltInParameterId =>
            Definition is InternalDefinition internalDefinition && internalDefinition.BuiltInParameter != BuiltInParameter.INVALID
                ? new RevitElementId((int) internalDefinition.BuiltInParameter)
                : RevitElementId.Invalid;
    }
}

/*
 * Wraps a Revit FamilyManager, the editor for a family document's types and parameters. It adds
 * text parameters, checks whether a parameter exists by name or by shared definition, sets values
 * in the current type and creates new types. Parameters are looked up by name or by definition on
 * each call, and nothing is cached between calls.
 */
using Prisarix.RBim.RPlatform.General;
using Prisarix.RPlatform.Realization.General;
using RFamilyManager = Autodesk.Revit.DB.FamilyManager;

namespace Prisarix.RPlatform.Realization.General
{
    internal sealed class RevitFamilyManager : IRevitFamilyManager
    {
        public RFamilyManager FamilyManager { get; }

        /// <summary>
        /// Number of types currently defined in the family.
        /// </summary>
        public int TypesCount => FamilyManager.Types.Size;
        public RevitFamilyManager(RFamilyManager revitFamilyManager)
        {
            Guard.ThrowIf.Argument.IsNull(revitFamilyManager, nameof(revitFamilyManager));
            FamilyManager = revitFamilyManager;
        }

        public void AddTextParameter(string parameterName, bool isInstance)
        {
            Guard.ThrowIf.Argument.IsNull(parameterName, nameof(parameterName));
            // Adds a plain text parameter with no parameter group; isInstance picks an instance
            // parameter over a type parameter.
            FamilyManager.AddParameter(parameterName, Autodesk.Revit.DB.BuiltInParameterGroup.INVALID, Autodesk.Revit.DB.ParameterType.Text, isInstance);
        }

        public bool ParameterExists(IRevitExternalDefinition externalDefinition)
        {
            // The definition must be this layer's RevitExternalDefinition type, or the cast
            // throws; a null lookup result means the family lacks the parameter.
            return FamilyManager.get_Parameter(((RevitExternalDefinition)externalDefinition).ExternalDefinition) != null;
        }

        public bool ParameterExists(string parameterName)
        {
            Guard.ThrowIf.Argument.IsNull(parameterName, nameof(parameterName));
            return FamilyManager.get_Parameter(parameterName) != null;
        }

        /// <summary>
        /// Sets a number on the parameter bound to the shared definition, in the family's current
        /// type.
        /// </summary>
        public void Set(IRevitExternalDefinition externalDefinition, double value)
        {
            var familyParameter = FamilyManager.get_Parameter(((RevitExternalDefinition)externalDefinition).ExternalDefinition);
            FamilyManager.Set(familyParameter, value);
        }

        public void Set(string parameterName, string value)
        {
            Guard.ThrowIf.Argument.IsNull(parameterName, nameof(parameterName));
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            // Looked up by name on each call, then set in the current type.
            var familyParameter = FamilyManager.get_Parameter(parameterName);
            FamilyManager.Set(familyParameter, value);
        }

        public void NewType(string name)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            // Revit makes the new type the current one, so later Set calls write to it.
            FamilyManager.NewType(name);
        }
    }
}

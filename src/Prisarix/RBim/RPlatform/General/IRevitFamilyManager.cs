/*
 * Edits a family document's parameters and types. Parameters are addressed either by name or by an
 * IRevitExternalDefinition from IRevitDefinitionFile. Values are double when set by definition and
 * string when set by name.
 */
namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitFamilyManager
    {
        void AddTextParameter(string parameterName, bool isInstance);

        bool ParameterExists(IRevitExternalDefinition externalDefinition);

        bool ParameterExists(string parameterName);

        void Set(IRevitExternalDefinition externalDefinition, double value);

        void Set(string parameterName, string value);

        int TypesCount { get; }

        void NewType(string name);
    }
}

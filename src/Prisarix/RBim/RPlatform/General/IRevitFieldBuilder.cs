/*
 * SetDocumentation returns the builder so calls chain; SetUnitType returns void and ends a chain.
 */
namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitFieldBuilder
    {
        IRevitFieldBuilder SetDocumentation(string documentation);
        void SetUnitType(RevitUnitType unitType);
    }
}

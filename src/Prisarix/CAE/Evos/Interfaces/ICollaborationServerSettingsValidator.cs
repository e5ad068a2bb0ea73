/*
 * Validates collaboration server settings, given a title for error reporting.
 */
namespace Prisarix.CAE.Evos.Interfaces;

public interface ICollaborationServerSettingsValidator
{
    bool Validate(string errorTitle);
}

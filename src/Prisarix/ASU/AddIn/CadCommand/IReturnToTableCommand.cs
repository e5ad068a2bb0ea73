namespace Prisarix.ASU.AddIn.CadCommand;

/// <summary>
/// The command that returns the selected objects of an automation scheme sheet to the table under the scheme.
/// </summary>
public interface IReturnToTableCommand : global::Prisarix.Acad.CadCommand.ICadCommand
{
}

namespace Prisarix.ASU.AddIn.CadCommand;

/// <summary>
/// The command that draws the automation scheme of the active sheet anew.
/// </summary>
public interface IDrawSchemeAnewCommand : global::Prisarix.Acad.CadCommand.ICadCommand
{
}

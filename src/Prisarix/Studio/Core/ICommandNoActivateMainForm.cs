namespace Prisarix.Studio.Core;

/// <summary>
/// Marks a command after which the command processor does not bring the main form forward
/// (a command that opens or fills another window, such as a drawing or a spreadsheet).
/// </summary>
public interface ICommandNoActivateMainForm
{
}

/*
 * Context handed to ICommand.Invoke, bundling the UI document, the model document, the
 * application, the selection helper and service access in one object.
 */
using Prisarix.RBim.RPlatform.Application;

namespace Prisarix.RBim.RPlatform.General
{
    public interface ICommandData
    {
        IRevitUIDocument UIDocument { get; }
        IRevitDocument Document { get; }
        IRevitApplication Application { get; }
        ISelection Picker { get; }
        IRevitServices RevitServices { get; }
    }
}

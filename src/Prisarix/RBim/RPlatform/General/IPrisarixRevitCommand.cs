/*
 * Wraps an ICommand as InnerCommand together with a CommandConfiguration for it.
 */
namespace Prisarix.RBim.RPlatform.General
{
    public interface IPrisarixRevitCommand
    {
        ICommand InnerCommand { get; }
        CommandConfiguration Configuration { get; }
    }
}

/*
 * Command that can be handed its UI control through a write-only property.
 */
using Prisarix.Studio.UI;

namespace Prisarix.Studio.Core;

public interface IControlCommand : ICommand
{
    ICommandControl Control { set; }
}

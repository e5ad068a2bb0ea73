/*
 * Command contract with Supported, IsVisible and Enabled flags, a settable Target and Do.
 */
namespace Prisarix.Studio.Core;

public interface ICommand
{
    bool Supported { get; }

    bool IsVisible { get; }

    bool Enabled { get; }

    object Target { get; set; }
    void Do();
}

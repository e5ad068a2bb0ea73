/*
 * Base class for studio commands that requires a message box at construction and sets every state
 * flag to true by default. Target is pinned to the studio instance, so setting any other value
 * throws ArgumentException. The default Do only shows a "Not Implemented!" message.
 */
using System;
using Prisarix.Guard;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.Studio.Core.UI.Commands;

public abstract class StudioCommand : ICommand
{
    protected readonly IMessageBox MessageBoxOutput;
    protected StudioCommand(IMessageBox messageBox)
    {
        // ReSharper disable ConstantConditionalAccessQualifier
        ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
        // ReSharper restore ConstantConditionalAccessQualifier
        MessageBoxOutput = messageBox;
    }

    public virtual bool Supported => true;
    public virtual bool IsVisible => true;
    public virtual bool Enabled => true;

    public virtual object Target
    {
        get => Prisarix.Studio.Studio.Instance;
        set
        {
            // The comparison is reference equality on object, so assigning the same studio
            // instance again is accepted silently.
            if (value != Target)
                throw new ArgumentException("Cant set StudioCommand Target");
        }
    }

    public virtual void Do() => MessageBoxOutput.Show("Not Implemented!");
}

/*
 * A command with no target, always supported, visible and enabled, that opens the support form.
 * The form is built from the app info and the message box, shown as a dialog on an owner taken
 * from the dialog stack, and disposed once the dialog returns.
 */
using Prisarix.Platform;
using Prisarix.Platform.Application;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.Studio.Core.UI.Commands;

sealed public class SupportCommand : ICommand
{
    private readonly IDialogStack _dialogStack;
    private readonly IAppInfo _appInfo;
    private readonly IMessageBox _messageBox;

    public SupportCommand(IDialogStack dialogStack,IAppInfo appInfo,  IMessageBox messageBox)
    {
        Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
        Guard.ThrowIf.Argument.IsNull(appInfo, nameof(appInfo));
        Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
        _dialogStack = dialogStack;
        _appInfo = appInfo;
        _messageBox = messageBox;
    }

    public bool Supported => true;

    public bool IsVisible => true;

    public bool Enabled => true;

    public object? Target
    {
        get { return null; }
        set { }
    }

    public void Do()
    {
        // A new form is created on each call, so each Do starts with a fresh dialog.
        using(SupportForm form = new SupportForm(_appInfo, _messageBox))
        {
            form.ShowDialogOnOwner(_dialogStack);
        }
    }
}

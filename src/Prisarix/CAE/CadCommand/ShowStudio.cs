/*
 * Command, allowed outside a project, that brings the studio main form forward with the CAD
 * application's main window as its owner. If the application has no studio or the studio has no
 * form, it does nothing. Show, restore from minimized, activate and the position update run on
 * every call.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Platform.FormExtension;
using Prisarix.Studio.UI;

namespace Prisarix.CAE.CadCommand;

[CadCommand]
[InvokeOutsideProject]
public sealed class ShowStudio : ICadCommand
{
    private readonly ICaeApplication _caeApplication;
    private readonly IDialogStack _dialogStack;
    /// <summary>
    /// This field is static, so the Windows-only hide-and-show pass happens once per process across
    /// all instances.
    /// </summary>
    private static bool _isShown;

    public ShowStudio(ICaeApplication caeApplication, IDialogStack dialogStack)
    {
        Guard.ThrowIf.Argument.IsNull(dialogStack);
        Guard.ThrowIf.Argument.IsNull(caeApplication);
        _caeApplication = caeApplication;
        _dialogStack = dialogStack;
    }

    public string Group => "CWP_TOOLBAR_CMDS";
    public string Name => "CW_PROJECT";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.OPEN_PROJECT;

    public void Invoke()
    {
        var mainFormStudio = _caeApplication.Studio?.MainForm;
        if (mainFormStudio != null)
        {
            mainFormStudio.OwnerWindowHandle = _dialogStack.GetMainFormApp();
            mainFormStudio.Show();

            if (OS.IsWin && !_isShown)
            {
                mainFormStudio.Hide();
                mainFormStudio.Show();
                _isShown = true;
            }

            mainFormStudio.SetNormalIfMinimized();
            mainFormStudio.Activate();
            mainFormStudio.UpdateFormPositions();
        }
    }
}

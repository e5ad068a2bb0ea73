/*
 * Asks the user, in a modal dialog, whether an incoming bridge request may run. Confirm denies at
 * once when no answer time is left before the request deadline. Otherwise it builds the view model
 * from the tool title and the pretty-printed arguments, restores a minimized CAD window, and
 * blocks until the dialog closes. Only an explicit allow returns true.
 */
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.AiBridge.Channel;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;
using System;
using System.Runtime.InteropServices;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Prisarix.CAE.AiBridge.Access;

[Component]
public sealed class CallConfirmationService : ICallConfirmation
{
    /// <summary>
    /// Show command passed to ShowWindow; 9 is the Win32 restore value, which brings a minimized
    /// window back.
    /// </summary>
    private const int Restore = 9;

    private readonly IDialogStack _dialogs;
    private readonly IBridgeProduct _product;
    private readonly IEngProjectService _cad;

    public CallConfirmationService(IDialogStack dialogs, IBridgeProduct product, IEngProjectService cad)
    {
        _ = Guard.ThrowIf.Argument.IsNull(dialogs);
        _ = Guard.ThrowIf.Argument.IsNull(product);
        _ = Guard.ThrowIf.Argument.IsNull(cad);
        _dialogs = dialogs;
        _product = product;
        _cad = cad;
    }

    public bool Confirm(BridgeRequest request)
    {
        _ = Guard.ThrowIf.Argument.IsNull(request);
        // When TimeToAnswer yields null, the call is denied without showing any dialog.
        if (CallConfirmation.TimeToAnswer(request.Deadline, DateTimeOffset.UtcNow) is not { } timeToAnswer)
            return false;
        var model = new CallConfirmationViewModel(_product.Tools.Of(request.Tool), JsonSerializer.Serialize(request.Args,
            Readable), timeToAnswer);
        // A minimized CAD window is restored first so that the prompt does not stay out of sight.
        var window = _cad.GetCadWindowHandle();
        if (IsIconic(window))
            _ = ShowWindow(window, Restore);
        new CallConfirmationWindow(model).ShowDialogOnOwner(_dialogs);
        // Allowed stays null if the dialog closes without an answer, and that counts as a denial.
        return model.Allowed is true;
    }

    private static readonly JsonSerializerOptions Readable = new()
    { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    [DllImport("user32.dll")]
    private static extern bool IsIconic(IntPtr hWnd);

    [DllImport("user32.dll")]
    private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
}

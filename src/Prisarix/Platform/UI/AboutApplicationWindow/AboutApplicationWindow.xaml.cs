using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;
using Prisarix.Platform.Licensing;
using Prisarix.Studio.Utils;
using Prisarix.Utils.OperationSystem;

namespace Prisarix.Platform.UI.AboutApplicationWindow;

/// <summary>
///     Диалоговое окно "О системе".
/// </summary>
public sealed partial class AboutApplicationWindow
{
    private readonly IRegWizardStarterService _regWizardStarterService;

    /// <summary>
    ///     Инициализирует новый экземпляр класса <see cref="AboutApplicationWindow" />.
    /// </summary>
    public AboutApplicationWindow()
    {
        InitializeComponent();
        // Hidden rather than Collapsed keeps the button's space in the layout, so the links below
        // do not shift on other systems.
        _regWizardButton.Visibility = OS.CurrentOS == OsType.Windows
            ? Visibility.Visible
            : Visibility.Hidden;
    }
    /// <summary>
    ///     Инициализирует новый экземпляр класса <see cref="AboutApplicationWindow" />.
    /// </summary>
    /// <param name="applicationInformation">Определяет версию и прочую информацию о приложении.</param>
    /// <param name="licenseStatus">Определяет ссылку на служебную программу.</param>
    /// <param name="copyrightService">Определяет ссылку на службу копирайта.</param>
    /// <param name="regWizardStarterService"></param>
    /// <exception cref="ArgumentNullException">
    ///     <paramref name="applicationInformation"/> является <c>null</c>, 
    ///     или <paramref name="licenseStatus"/> является <c>null</c>.
    /// </exception>
    public AboutApplicationWindow(IApplicationInformation applicationInformation, LicenseStatusResult licenseStatus, ICopyrightService copyrightService, IRegWizardStarterService regWizardStarterService) : this()
    {
        Guard.ThrowIf.Argument.IsNull(regWizardStarterService, nameof(regWizardStarterService));

        Guard.ThrowIf.Argument.IsNull(copyrightService, nameof(copyrightService));
        Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
        Guard.ThrowIf.Argument.IsNull(licenseStatus, nameof(licenseStatus));

        DataContext = new AboutApplicationWindowViewModel(applicationInformation, licenseStatus, copyrightService);

        _regWizardStarterService = regWizardStarterService;
    }

    private void OnHyperlinkClicked(object sender, RequestNavigateEventArgs e)
    {
        try
        {
            // OriginalString passes the link exactly as written in markup rather than a normalized
            // form. Launch failures are ignored and the event is left unhandled.
            Process.Start(new ProcessStartInfo
            {
                UseShellExecute = true,
                FileName = e.Uri.OriginalString
            });
            e.Handled = true;
        }
        catch (Exception)
        {
            // ignored
        }
    }

    private void OnEmailHyperlinkClicked(object sender, RequestNavigateEventArgs e)
    {
        try
        {
            // The mailto: scheme is prefixed here, so links routed to this handler must hold only
            // the bare address.
            Process.Start(new ProcessStartInfo
            {
                UseShellExecute = true,
                FileName = "mailto:" + e.Uri.OriginalString
            });

            e.Handled = true;
        }
        catch (Exception) { }
    }

    private void StartRegWizard(object sender, RoutedEventArgs e)
    {
        // The parameterless constructor leaves the service null, and in that case the button does
        // nothing.
        _regWizardStarterService?.StartRegWizard();
    }
}

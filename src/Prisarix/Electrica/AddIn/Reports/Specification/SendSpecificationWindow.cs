using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Navigation;

using JetBrains.Annotations;
using Prisarix.CAE;
using Prisarix.Cad;
using Prisarix.ObjectLib.WireCommon.Etm;
using Prisarix.Utils;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.Electrica.AddIn.Reports.Specification
{
/// <summary>
/// Окно для отправки макета спецификации.
/// </summary>
public partial class SendSpecificationWindow : INotifyPropertyChanged
{
    /// <summary>
    /// Backed by the element named _documentViewer in XAML, so it is only usable after
    /// InitializeComponent.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    private Studio.DocCore.DataGridDocumentControl DocumentViewer => _documentViewer ?? throw new NullReferenceException();
    private readonly ISpecificationSender _elSpecificationSender;
    private SpecificationSenderInfo _elSpecificationSenderInfo = null!;
    [JetBrains.Annotations.NotNull]
    private ISpecificationSender ElSpecificationSender => _elSpecificationSender ?? throw new NullReferenceException();

    /// <summary>
    /// Initializes a new instance of the SendSpecificationWindow.
    /// </summary>
    public SendSpecificationWindow()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Initializes a new instance of the SendSpecificationWindow.
    /// </summary>
    /// <param name="sender">Отправитель спецификации.</param>
    public SendSpecificationWindow(ISpecificationSender sender)
    {
        InitializeComponent();
        _elSpecificationSender = sender;
        // Set through the property so PropertyChanged fires and bindings on the window (its own
        // DataContext) pick up the sender info.
        ElSpecificationSenderInfo = _elSpecificationSender.SenderInfo;
        SetSpecificationView();
    }

    /// <summary>
    /// Установить представление спецификации.
    /// </summary>
    private void SetSpecificationView()
    {
        // Needs the sender assigned first; with the parameterless constructor the sender is null
        // and this getter throws.
        DocumentViewer.SetData(ElSpecificationSender.Specification.Pattern.Document, ElSpecificationSender.Specification.DocRecords);
    }

    /// <summary>
    /// Данные отправителя спецификации.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public SpecificationSenderInfo ElSpecificationSenderInfo
    {
        get => _elSpecificationSenderInfo;
        set
        {
            _elSpecificationSenderInfo = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Изображение окна.
    /// </summary>
    public Images Image => Images.Specification;

    /// <summary>
    /// Событие, которое возникает, когда значение свойства изменяется.
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Вызывает событие PropertyChanged.
    /// </summary>
    /// <param name="propertyName">Имя изменившегося свойства.</param>
    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName 
                                             = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Отправить.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    private void SendButtonClick(object sender, RoutedEventArgs e)
    {
        // The window closes before sending, so the preview is gone while Send runs and any failure
        // it reports appears without this window behind it.
        Close();
        ElSpecificationSender.Send(false);
    }

    /// <summary>
    /// Отправить онлайн.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    private void SendButtonClickOnline(object sender, RoutedEventArgs e)
    {
        Close();
        // Same flow as the normal send; the only difference is the true flag passed to Send.
        ElSpecificationSender.Send(true);
    }

    /// <summary>
    /// Сохранить как.
    /// </summary>
    private void SaveAsClick(object sender, RoutedEventArgs e)
    {
        // The window stays open after saving, unlike the send actions.
        ElSpecificationSender.SaveAs();
    }

    /// <summary>
    /// Чтение лицензионного соглашения.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    private void ReadLicenseAgreement_Click(object sender, RequestNavigateEventArgs e)
    {
        try
        {
            // Opens the link's target as a local file, so only file URIs give text; the file's
            // whole content is shown in a message box titled with the localized ESTTitle.
            string text = File.ReadAllText(e.Uri.LocalPath);
            CwPlatform.ResolveNotNull<Prisarix.Platform.PlatformIfaces.IMessageBox>().Show(text, WireCommonLocalizationDictionary.ESTTitle);
            // Marked handled only after the text was shown, so on a failed read the navigation is
            // left unhandled.
            e.Handled = true;
        }
        catch
        {
            // do nothing
        }
    }
}
}

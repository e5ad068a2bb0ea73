/*
 * Command that opens a view for the active document. Supported is false when no document is active
 * or when the document's object type appears in the static NotSupportedDocs list. Do takes
 * ActiveItem as the document and, if it is flagged corrupted, shows a localized error with its
 * path and stops. Otherwise Do writes a localized "opening" status message with the path to the
 * main form and then calls OpenView.
 */
using System;
using System.Collections.Generic;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core.Localization;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Studio.UI;
using ICommand = Prisarix.Studio.Core.ICommand;

namespace Prisarix.Studio.Core.Solution.Commands;

public sealed class OpenViewCommand : ICommand
{
    /// <summary>
    /// Target is fixed: it always reads null, and assignments are ignored.
    /// </summary>
    public object Target
    {
        get => null;
        set { }
    }

    public bool Supported
    {
        get
        {
            IDocument doc = Prisarix.Studio.Studio.Instance.ActiveDocument; // что это за документ является активным
            if (doc == null) // если нету активного документа, выходим
                return false;
            // A document whose Object is null passes this check and stays supported.
            if (doc.Object != null && NotSupportedDocs.Contains(doc.Object.GetType()))
                return false;
            return true;
        }
    }

    public bool IsVisible => true;
    public bool Enabled => true;

    public void Do()
    {
        IMessageBox messageBox = Prisarix.CwPlatform.ResolveNotNull<IMessageBox>();
        // Do works on ActiveItem cast to IDocument, while Supported inspected ActiveDocument.
        IDocument document = Prisarix.Studio.Studio.Instance.ActiveItem as IDocument;
        if (document.IsCorrupted)
        {
            messageBox.Show(
                string.Format(
                    LocalizationManagerExtension.GetLocalizedString(
                        StudioCoreLocalizationDictionary.ФайлПоврежден), document.Path),
                    LocalizationManagerExtension.GetLocalizedString(
                        StudioCoreLocalizationDictionary.ОшибкаОткрытияДокумента),
                    MessageBoxButton.OK,
                    MessageBoxImage.Error
                );
            return;
        }
        ((IFrameOld)Prisarix.Studio.Studio.Instance.MainForm).Status.Message =
            string.Format(
                LocalizationManagerExtension.GetLocalizedString(StudioCoreLocalizationDictionary.Открытие_0_),
                document.Path);
        // Reached only for documents not flagged corrupted, after the status message has been set.
        document.OpenView();
    }

    /// <summary>
    /// Static and shared by every instance: the check uses the object's exact runtime type, so
    /// listing a base type does not exclude its subclasses.
    /// </summary>
    public static List<Type> NotSupportedDocs { get; } = new List<Type>();
}

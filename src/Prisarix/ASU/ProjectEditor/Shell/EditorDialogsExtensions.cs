/*
 * Warns that a name was refused. A null, empty or whitespace name gets the НазваниеНеЗадано
 * message. Any other name is trimmed and inserted into the localized format of taken.
 */
using System;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.ASU.ProjectEditor.Shell;

public static class EditorDialogsExtensions
{
    public static void WarnNameRefused(this IEditorDialogs dialogs, string? name, Enum taken)
    {
        Guard.ThrowIf.Argument.IsNull(dialogs);
        Guard.ThrowIf.Argument.IsNull(taken);
        // The name is trimmed before formatting, so "  Pump " is inserted as "Pump".
        dialogs.ShowWarning(string.IsNullOrWhiteSpace(name)
            ? LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.НазваниеНеЗадано)
            : string.Format(LocalizationManager.Localize(taken), name.Trim()));
    }
}

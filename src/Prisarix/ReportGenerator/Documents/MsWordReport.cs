/*
 * Base for reports built through an IWordSession. PrepareDocument checks a project flag and the
 * template path, then opens a new document. SetCustomFieldValues writes named values into that
 * document. Subclasses set TemplatePath, call PrepareDocument first, then the table and field
 * methods, and ReleaseApplication last. Apart from the session, the template path is the only
 * state kept.
 */
using Prisarix.Common.Guard;
using Prisarix.DocumentReport;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.Project;
using Prisarix.ReportGenerator.Localization;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Prisarix.ReportGenerator.Documents;

public class MsWordReport
{
    protected readonly IWordSession WordSession;
    private static readonly object _missing = Missing.Value;
    protected string? TemplatePath { get; set; }

    protected MsWordReport(IWordSession wordSession)
    {
        Guard.ThrowIf.Argument.IsNull(wordSession, nameof(wordSession));

        WordSession = wordSession;
    }

    protected bool PrepareDocument()
    {
        // When the project flag is off, a message is shown and false is returned before any
        // document is opened.
        if (!ProjectInfoService.IsFv)
        {
            CwPlatform.ResolveNotNull<IMessageBox>().Show(
                PlatformLocalizationDictionary.ФункционалНезагружен.GetLocalizedString(),
                PlatformLocalizationDictionary.ФункционалНезагруженЗаголовок.GetLocalizedString(), MessageBoxButton.OK, MessageBoxImage.Information);
            return false;
        }

        var visible = true;
        object? template = TemplatePath;

        // TemplatePath has three cases. Empty means no template, so Missing.Value, the reflection
        // marker for an omitted optional argument, is passed instead. Null throws. Any other path
        // must exist as a file, or the exception names it.
        if (TemplatePath == string.Empty)
        {
            template = _missing;
        }
        else
        {
            if (TemplatePath == null)
            {
                throw new MSWordReportException(
                    PlatformLocalizationDictionary.РеквизитыШаблонаНеЗаполнены.GetLocalizedString());
            }

            if (!File.Exists(TemplatePath))
            {
                throw new MSWordReportException(string.Format(
                    ReportGeneratorLocalizationDictionary.НеНайденШаблон_0_.GetLocalizedString(), TemplatePath));
            }
        }

        Guard.ThrowIf.Variable.IsNull(template, nameof(template));

        // The new document is opened visible, and a false result from the session is passed on
        // unchanged.
        if (!WordSession.AddDocument(template, _missing, visible))
        {
            return false;
        }

        return true;
    }

    protected bool SetFirstTable()
    {
        return WordSession.SetFirstTable();
    }

    protected void ReleaseApplication()
    {
        WordSession.ReleaseApplication();
    }

    protected void SetCustomFieldValues(ICustomFieldValuesSource? source)
    {
        if (source == null)
        {
            return;
        }

        // Names go in by descending length, so with "DateSigned" and "Date" the ten-character name
        // is set before the four-character one.
        var customProperties = GetSortedCustomProperties(source);

        // FinishSetCustomProperty runs even when setting a property or updating fields throws, and
        // that exception still propagates to the caller.
        try
        {
            WordSession.StartSetCustomProperty();
            foreach (var kv in customProperties)
            {
                SetCustomProperty(kv.Key, kv.Value);
            }

            WordSession.UpdateDocumentFields();
        }
        finally
        {
            WordSession.FinishSetCustomProperty();
        }
    }

    private void SetCustomProperty(string name, string? value)
    {
        // A null value is written as an empty string.
        value ??= string.Empty;
        WordSession.SetCustomProperty(name, value);
    }

    private IReadOnlyList<KeyValuePair<string, string?>> GetSortedCustomProperties(ICustomFieldValuesSource source)
    {
        return source.GetCustomFieldValues().OrderByDescending(kv => kv.Key.Length).ToList();
    }
}

/*
 * Turns automation scheme documents into drawn sheets. Draw opens one sheet per document, draws on
 * it while keeping the symbols already drawn, and records the titles of documents that failed,
 * then brings a sheet forward and warns about the failures. DrawOn and DrawAnew both go through
 * DrawWith and differ only in what counts as already drawn: DrawOn passes the symbols from
 * _objects.Drawn(), while DrawAnew passes an empty set. DrawWith lays out the document with two
 * named text styles and hands every resulting drawing and device to a single Redraw call.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.ASU.Core.ProjectModel.Schemes;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;
using static Prisarix.Platform.PlatformIfaces.MessageBoxButton;
using static Prisarix.Platform.PlatformIfaces.MessageBoxImage;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Выполняет чертёж схемы автоматизации
/// </summary>
[Component]
public sealed class AutomationSchemeDrawing : IAutomationSchemeDrawing
{
    private readonly IProjectSchemeSheets _sheets;
    private readonly ISchemeSheetObjects _objects;
    private readonly ISchemeTexts _texts;
    private readonly IMessageBox _messageBox;

    /// <summary>
    /// Выполняет чертёж схемы автоматизации
    /// </summary>
    /// <param name="sheets">Сервис работы с проектными схемами</param>
    /// <param name="objects">Фасад формуляров и групп объектов схемы</param>
    /// <param name="texts">Настройки текста схемы автоматизации</param>
    /// <param name="messageBox">Сообщения пользователю</param>
    public AutomationSchemeDrawing(
        IProjectSchemeSheets sheets,
        ISchemeSheetObjects objects,
        ISchemeTexts texts,
        IMessageBox messageBox
    )
    {
        Guard.ThrowIf.Argument.IsNull(sheets);
        Guard.ThrowIf.Argument.IsNull(objects);
        Guard.ThrowIf.Argument.IsNull(texts);
        Guard.ThrowIf.Argument.IsNull(messageBox);

        _sheets = sheets;
        _objects = objects;
        _texts = texts;
        _messageBox = messageBox;
    }

    /// <summary>
    /// Выполняет чертёж
    /// </summary>
    /// <param name="documents">Документы на листы схем автоматизации</param>
    public void Draw(ImmutableArray<AutomationSchemeDocument> documents)
    {
        // Sheet ids of the first and last documents that drew successfully; they stay null when
        // none did.
        int? первый = null;
        int? последний = null;
        var незакрытые = new List<string>();
        foreach (var документ in documents)
        {
            // A document fails when Open returns null or DrawOn returns false. Its title goes into
            // the warning list, and its sheet is not used in choosing which sheet to show.
            if (_sheets.Open(документ.Key, документ.Name) is not { } лист ||
                !DrawOn(лист, документ))
            {
                незакрытые.Add(документ.Title);
                continue;
            }
            // `??=` keeps the first successful id, while the next line overwrites the last one on
            // every success.
            первый ??= лист;
            последний = лист;
        }
        // Show is called only when the first and last successful ids differ. For example, sheets 5
        // then 7 lead to Show(5), while a single success on sheet 5 makes no call.
        if (первый is { } номер && номер != последний)
        {
            _sheets.Show(номер);
        }
        // Titles are joined with ", " into the one warning, so failures for "A" and "B" give a
        // message listing "A, B".
        if (незакрытые.Count > 0)
        {
            _messageBox.Show(
                String.Format(
                    AsuAddinLocalizationDictionary.НеОткрылисьЛистыСхемыАвтоматизации_0_.GetLocalizedString(),
                    String.Join(", ", незакрытые)
                ),
                AsuAddinLocalizationDictionary.СхемаАвтоматизации.GetLocalizedString(),
                Ok,
                Warning
            );
        }
    }

    /// <summary>
    /// Выполняет чертёж на листе сохраняя элементы, не подлежащие перерисовке
    /// </summary>
    /// <param name="paperId">Ключ листа</param>
    /// <param name="document">Документ схемы автоматизации</param>
    public bool DrawOn(int paperId, AutomationSchemeDocument document)
    {
        Guard.ThrowIf.Argument.IsNull(document);

        // Passing the current drawn symbols lets the layout keep elements that must not be
        // redrawn.
        return DrawWith(paperId, document, new DrawnScheme(_objects.Drawn()));
    }

    /// <summary>
    /// Выполняет чертёж на листе со стиранием всех прежних элементов
    /// </summary>
    /// <param name="paperId">Ключ листа</param>
    /// <param name="document">Документ схемы автоматизации</param>
    public void DrawAnew(int paperId, AutomationSchemeDocument document)
    {
        Guard.ThrowIf.Argument.IsNull(document);

        // The success flag from DrawWith is dropped here, unlike in DrawOn.
        DrawWith(paperId, document, new DrawnScheme(ImmutableArray<DrawnSymbol>.Empty));
    }

    private bool DrawWith(int paperId, AutomationSchemeDocument document, DrawnScheme drawn)
    {
        // Arrange can return several sheet layouts. Their drawings and their flattened devices are
        // sent to the same paperId in one Redraw call, whose result is returned.
        var разметки = AutomationSchemeLayout.Arrange(
            document,
            new AutomationSchemeText(
                _texts.TextOf(
                    "ASU_AUTOMATION_SCHEME_STYLE"
                ),
                _texts.TextOf(
                    "ASU_AUTOMATION_SCHEME_SIGNAL_STYLE"
                )
            ),
            drawn
        );
        return _objects.Redraw(
            paperId,
            разметки.Select(sheet => sheet.Drawing).ToImmutableArray(),
            разметки.SelectMany(sheet => sheet.Devices).ToImmutableArray()
        );
    }
}

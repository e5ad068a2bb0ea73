using System.Collections.Immutable;
using System.Linq;
using System.Windows.Input;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Systems;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Platform.UI.Commands;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Composition;

/// <summary>
/// Команды сборки схем проектной документации. Схемы перечислены в выпадающем списке под кнопкой.
/// </summary>
public sealed class SchemeCommands : ICommandSet
{
    /// <summary>
    /// Создает команды сборки схем.
    /// </summary>
    /// <param name="model"> Модель проекта, определяет доступность команд. </param>
    /// <param name="documents"> Реестр подсистем проектной документации. </param>
    /// <param name="selection"> Выделение в центральном окне; по нему строится схема автоматизации. </param>
    internal SchemeCommands(AsuProjectModel model, IProjectDocuments documents, IEditorSelection selection)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(documents, nameof(documents));
        Guard.ThrowIf.Argument.IsNull(selection, nameof(selection));

        // All three commands share one rule: they are enabled only while the project has at least
        // one root system, so an empty project offers no schemes.
        DivisionSchemeCommand = new RelayCommand(_ => documents.DrawDivisionScheme(), _ => !model.Systems.Roots.IsEmpty);
        StructuralSchemeCommand = new RelayCommand(_ => documents.DrawStructuralScheme(), _ => !model.Systems.Roots.IsEmpty);
        // The selection is read at execution time, not captured here, so the scheme follows
        // whatever is selected when the button is pressed.
        AutomationSchemeCommand =
            new RelayCommand(_ => DrawAutomationScheme(documents, selection.SelectedItems), _ => !model.Systems.Roots.IsEmpty);

        // The drop-down owns the three buttons in this order; the same command instances are
        // exposed as properties so other views can bind to them.
        Schemes = new CommandDropDown(
            new BarLabel(AsuProjectEditorLocalizationDictionary.Схемы,
                AsuProjectEditorLocalizationDictionary.ПостроитьСхему, "SchemesIcon"),
            ImmutableArray.Create(
                new CommandButton(new BarLabel(AsuProjectEditorLocalizationDictionary.СхемаДеления,
                    AsuProjectEditorLocalizationDictionary.ПостроитьСхемуДеления, "DivisionSchemeIcon"),
                    DivisionSchemeCommand),
                new CommandButton(new BarLabel(AsuProjectEditorLocalizationDictionary.СтруктурнаяСхема,
                    AsuProjectEditorLocalizationDictionary.ПостроитьСтруктурнуюСхему, "StructuralSchemeIcon"),
                    StructuralSchemeCommand),
                new CommandButton(new BarLabel(AsuProjectEditorLocalizationDictionary.СхемаАвтоматизации,
                    AsuProjectEditorLocalizationDictionary.ПостроитьСхемуАвтоматизации, "AutomationSchemeIcon"),
                    AutomationSchemeCommand)));

        // The ribbon shows only the drop-down; the individual scheme buttons are reachable only
        // through it.
        Bar = ImmutableArray.Create<object>(Schemes);
    }

    /// <summary>
    /// Элементы ленты.
    /// </summary>
    public ImmutableArray<object> Bar { get; }

    /// <summary>
    /// Выпадающий список схем в ленте.
    /// </summary>
    public CommandDropDown Schemes { get; }

    /// <summary>
    /// Строит схему деления по всей системе.
    /// </summary>
    public ICommand DivisionSchemeCommand { get; }

    /// <summary>
    /// Строит структурную схему по всей системе.
    /// </summary>
    public ICommand StructuralSchemeCommand { get; }

    /// <summary>
    /// Строит схему автоматизации по выделенным сигналам. Без выделения - по всей системе.
    /// </summary>
    public ICommand AutomationSchemeCommand { get; }

    /// <inheritdoc />
    public ImmutableArray<MenuEntry> MenuOf(ImmutableArray<IItem> e) => ImmutableArray<MenuEntry>.Empty;

    /// <summary>
    /// Строит схему автоматизации: по выделенным строкам сигналов, если они есть, иначе по всей системе.
    /// </summary>
    /// <param name="documents"> Подсистема проектной документации, рисующая схему. </param>
    /// <param name="rows"> Выделенные в центральном окне строки; те, что не сигналы, игнорируются. </param>
    private static void DrawAutomationScheme(IProjectDocuments documents, ImmutableArray<IItem> rows)
    {
        // Rows that are not signal rows are dropped, so a selection of only non-signal rows falls
        // back to the whole-system scheme.
        ImmutableArray<ISignalRow> signals = rows.OfType<ISignalRow>().ToImmutableArray();
        if (signals.IsEmpty)
        {
            documents.DrawAutomationScheme();
        }
        else
        {
            // Several selected signals may belong to the same node, so node ids are deduplicated;
            // for example, three signals on nodes 5, 5 and 7 give systems [5, 7].
            ImmutableArray<int> systems = signals
                .SelectMany(row => row.Signals)
                .Select(signal => signal.Node.DbId)
                .Distinct()
                .ToImmutableArray();

            documents.DrawAutomationSchemeOf(systems);
        }
    }
}

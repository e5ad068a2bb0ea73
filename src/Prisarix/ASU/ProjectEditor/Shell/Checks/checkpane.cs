using System.Collections.Immutable;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Commands;

namespace Prisarix.ASU.ProjectEditor.Shell.Checks;

/// <summary>
/// The checks pane - the switches of the settings and what they found.
/// </summary>
public sealed class CheckPane : INotifyPropertyChanged
{
    /// <param name="checks">The checks, the order of their groups and the single instance of their settings.</param>
    public CheckPane (EditorChecks checks, IEditorDialogs dialogs)
    {
        Guard.ThrowIf.Argument.IsNull(checks);
        Guard.ThrowIf.Argument.IsNull(dialogs);

        _dialogs = dialogs;

        // There is one switch per check, flattened in group order. Each switch reruns the search
        // when it is toggled.
        Switches = checks.Groups
                         .SelectMany(group => group.Checks.Select(check => new CheckSwitch(group, check, checks.Settings, Find)))
                         .ToImmutableArray();

        Searches = checks.Searches;

        // These handlers are added for the life of the pane and are never removed.
        foreach (var search in Searches)
            search.Switched += (_, _) => Find();

        ShowFaultInDatabaseCommand = new RelayCommand(_ => ShowFaultInDatabase(), _ => SelectedFault?.Fault.Record is not null);
    }

    /// <summary>Shows the record of the selected error in the database - while the error has one.</summary>
    public ICommand ShowFaultInDatabaseCommand { get; }

    public event PropertyChangedEventHandler PropertyChanged;
    public ImmutableArray <CheckSwitch> Switches { get; }

    /// <summary>The saved searches.</summary>
    public ImmutableArray <IFaultSearch> Searches { get; }

    /// <summary>Searches again with the given finder.</summary>
    public void Refresh (IFaultFinder finder)
    {
        Guard.ThrowIf.Argument.IsNull(finder);

        _finder = finder;

        Find();
    }

    /// <summary>What the switched-on checks and saved searches found.</summary>
    public ImmutableArray <FaultRow> Faults { get; private set; } = ImmutableArray<FaultRow>.Empty;

    public Int32 FaultCount => Faults.Length;
    
    public FaultRow SelectedFault { get; private set; }

    public String Placeholder
    {
        get
        {
            // An empty list means "nothing found" when any check or search is on, and "no checks
            // set" otherwise.
            return Faults.IsEmpty
                       ? Searches.Any(search => search.IsOn) || Switches.Any(check => check.IsOn)
                             ? EditorShellLocalizationDictionary.НичегоНеНайдено.GetLocalizedString()
                             : EditorShellLocalizationDictionary.ЗаданныхПроверокНет.GetLocalizedString()
                       : String.Empty;
        }
    }

    public void Pick (FaultRow row)
    {
        SelectedFault = row;
        
        Raise(nameof(SelectedFault));
    }

    private void ShowFaultInDatabase ()
    {
        var record = SelectedFault?.Fault.Record;

        if (record is not null)
            _dialogs.ShowInDatabase(record);
    }

    private void Find ()
    {
        var finder = _finder;

        // Nothing is found until Refresh supplies a finder. Check results come first, then the
        // results of the saved searches.
        Faults = finder is null ?
                     ImmutableArray<FaultRow>.Empty :
                     Switches.Where(check => check.IsOn).SelectMany(check => FaultsOf(check, finder)).Concat(finder.FindBySearches()).ToImmutableArray();

        // The old selection may refer to a row that is no longer listed, so it is cleared on every
        // search.
        SelectedFault = null;

        Raise(nameof(Faults), nameof(FaultCount), nameof(Placeholder), nameof(SelectedFault));
    }

    /// <param name="check">A switched-on check.</param>
    /// <returns>What the check found, labelled with the <paramref name = "check"/>'s title.</returns>
    private static IEnumerable <FaultRow> FaultsOf (CheckSwitch check, IFaultFinder finder)
    {
        // The title is read once, so every row from this check carries the same label.
        var title  = check.Title;

        return finder.Find(check.Check).Select(fault => new FaultRow(title, fault));
    }

    private void Raise (params String [] propertyNames)
    {
        foreach (var propertyName in propertyNames)
            PropertyChanged?.Invoke(this, new(propertyName));
    }
    private readonly IEditorDialogs                     _dialogs;
    private          IFaultFinder                       _finder;
}

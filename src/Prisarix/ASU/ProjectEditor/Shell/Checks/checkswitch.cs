using System;
using System.ComponentModel;

namespace Prisarix.ASU.ProjectEditor.Shell.Checks;

/// <summary>
/// The switch of a project's check in the panel - what it is called and its state in the settings.
/// </summary>
public sealed class CheckSwitch : INotifyPropertyChanged
{
    /// <param name="group">The group the check belongs to - its title is the <see cref="Group"/>.</param>
    public CheckSwitch (ProjectCheckGroup group, ProjectCheck check, IProjectCheckSettings settings, Action switched)
    {
        Guard.ThrowIf.Argument.IsNull(group);
        Guard.ThrowIf.Argument.IsNull(check);
        Guard.ThrowIf.Argument.IsNull(settings);
        Guard.ThrowIf.Argument.IsNull(switched);

        _group    = group;
        Check     = check;
        _settings = settings;
        _switched = switched;
    }

    public event PropertyChangedEventHandler PropertyChanged;
    public ProjectCheck Check { get; }
    public String       Group => _group.Title;

    /// <returns><see cref="ProjectCheck.Title"/>.</returns>
    public String Title => Check.Title;

    public String Description => Check.Description;

    /// <summary>
    /// Включена ли проверка.
    /// </summary>
    public Boolean IsOn
    {
        get => _settings.IsOn(Check.Id);
        set
        {
            // Setting the same value does nothing: the settings are not written and no new search
            // runs.
            if (value == IsOn)
                return;

            _settings.Switch(Check.Id, value);

            // Listeners are told before the pane searches again, so the new state is in the
            // settings by the time the search runs.
            PropertyChanged?.Invoke(this, new(nameof(IsOn)));

            _switched();
        }
    }

    private readonly ProjectCheckGroup     _group;
    private readonly IProjectCheckSettings _settings;
    private readonly Action                _switched;
}

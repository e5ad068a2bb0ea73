/*
 * Presents a project-name property together with the collaboration server's status.
 * SelectedProject reads and writes the wrapped PropertyViewModel.Value, and UpdateProjectList
 * fetches the server's project names into AvailableProjects. The constructor seeds the list with
 * the current value and then runs the command at once. IsBusy is true while a request runs.
 * IsConnected becomes true on a non-null reply and false on any exception, and each setter
 * notifies only on a real change.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Input;
using JetBrains.Annotations;
using Prisarix.CAE.Http.Interfaces;
using Prisarix.Extensions;
using Prisarix.Platform.UI.Commands;
using Prisarix.Studio.WPF.PropertyGrid;

namespace Prisarix.CAE.GUI;

/// <summary>
/// Модель отображения статуса сервера
/// </summary>
public sealed class ServerStatusViewModel : INotifyPropertyChanged
{
    private bool _isConnected;
    private bool _isBusy;

    /// <summary>
    /// Выбранный проект
    /// </summary>
    public string SelectedProject
    {
        // A null or non-string value reads as an empty string.
        get => PropertyViewModel.Value as string ?? string.Empty;
        set
        {
            if (PropertyViewModel.Value as string == value)
            {
                return;
            }

            PropertyViewModel.Value = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Статус соединения с сервером
    /// </summary>
    public bool IsConnected
    {
        get => _isConnected;
        set
        {
            if (value == _isConnected)
            {
                return;
            }

            _isConnected = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Выполняются ли запросы к серверу
    /// </summary>
    public bool IsBusy
    {
        get => _isBusy;
        set
        {
            if (value == _isBusy)
            {
                return;
            }

            _isBusy = value;
            OnPropertyChanged();
        }
    }

    public ICommand UpdateProjectList { get; }

    public ServerStatusViewModel(PropertyViewModel propertyViewModel)
    {
        Guard.ThrowIf.Argument.IsNull(propertyViewModel, nameof(propertyViewModel));

        PropertyViewModel = propertyViewModel;

        UpdateProjectList = new AsyncCommand(async _ =>
        {
            // These lookups run before the try, so their exceptions do not set IsConnected to
            // false.
            var collaborationClient = CwPlatform.ResolveNotNull<ICollaborationClient>();
            var crossProductSettingsService = CwPlatform.ResolveNotNull<Prisarix.Acad.Settings.ICrossProductSettingsService>();

            try
            {
                IsBusy = true;

                //Обновляем здесь список доступной загрузки
                var prevSelected = PropertyViewModel.Value?.ToString();
                // The token is cancelled after five seconds without an answer; whatever exception
                // results is handled by the catch like any other failure.
                using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(5));
                // Resuming on the captured context keeps the collection and property updates below
                // on the thread that started the command.
                var projects = await collaborationClient.GetProjects(
                        new Uri(crossProductSettingsService.EvosCollaborationServerUrl), cts.Token)
                    .ConfigureAwait(true);

                // A null reply leaves the list and connection state as they were.
                if (projects != null)
                {
                    IsConnected = true;

                    projects.Sort();
                    AvailableProjects.Clear();
                    AvailableProjects.AddRange(projects);
                    // Example: with the previous value "B" and projects "A", "B", "B" stays
                    // selected; with "C" the first project "A" is chosen; with no projects the
                    // value becomes empty.
                    if (!string.IsNullOrEmpty(prevSelected) && projects.Contains(prevSelected))
                    {
                        SelectedProject = prevSelected;
                    }
                    else
                    {
                        SelectedProject = projects.FirstOrDefault() ?? string.Empty;
                    }
                }
            }
            catch (Exception)
            {
                IsConnected = false;
                AvailableProjects.Clear();
            }
            finally
            {
                IsBusy = false;
                // Raised unconditionally so the view re-reads the selection after the list was
                // replaced, even when the setter saw no change.
                OnPropertyChanged(nameof(SelectedProject));
            }
        });

        // Seeding with the current value lets the binding show it before the first reply arrives.
        AvailableProjects.Add(SelectedProject);
        UpdateProjectList.Execute(null);
    }

    public ObservableCollection<string> AvailableProjects { get; } = new();


    /// <summary>
    /// Привязка к свойству
    /// </summary>
    public PropertyViewModel PropertyViewModel { get; }

    public event PropertyChangedEventHandler? PropertyChanged;
    private void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}

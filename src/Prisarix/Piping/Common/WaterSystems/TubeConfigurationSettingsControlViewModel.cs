using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.WaterSystems
{
    /// <summary>
    /// The list of pipeline configurations of the project, with the one picked in it; adds a copy of
    /// the picked configuration, removes it, and pushes the edited configurations to the drawing.
    /// </summary>
    public sealed class TubeConfigurationSettingsControlViewModel : INotifyPropertyChanged
    {
        private readonly IWaterSystemConfigurationService _service;
        private readonly IWsSystemConfigurationCreator? _creator;
        private IWaterTubeConfiguration? _selectedConfiguration;

        public TubeConfigurationSettingsControlViewModel(IWaterSystemConfigurationService service)
            : this(service, null)
        {
        }

        /// <param name="creator">Makes the new configurations; when null it is taken from the
        /// platform the first time a configuration is added.</param>
        public TubeConfigurationSettingsControlViewModel(IWaterSystemConfigurationService service, IWsSystemConfigurationCreator? creator)
        {
            Guard.ThrowIf.Argument.IsNull(service, nameof(service));
            _service = service;
            _creator = creator;
            Configurations = new ObservableCollection<IWaterTubeConfiguration>();
            Reload();
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary> The configurations of the project, by system type. </summary>
        public ObservableCollection<IWaterTubeConfiguration> Configurations { get; }

        /// <summary>
        /// The configuration picked in the list; a configuration the list does not hold (one from
        /// another load of the service) is matched by its id.
        /// </summary>
        public IWaterTubeConfiguration? SelectedConfiguration
        {
            get => _selectedConfiguration;
            set
            {
                var configuration = value == null
                    ? null
                    : Configurations.FirstOrDefault(c => ReferenceEquals(c, value)) ?? Configurations.FirstOrDefault(c => c.Id == value.Id);
                if (ReferenceEquals(_selectedConfiguration, configuration))
                {
                    return;
                }

                _selectedConfiguration = configuration;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedConfiguration)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CanRemove)));
            }
        }

        /// <summary> True while a configuration is picked. </summary>
        public bool CanRemove => _selectedConfiguration != null;

        /// <summary>
        /// Reads the configurations from the service again, keeping the pick when it is still there.
        /// </summary>
        public void Reload()
        {
            int? selectedId = _selectedConfiguration?.Id;
            Configurations.Clear();
            foreach (var configuration in _service.WaterSystemsByType())
            {
                Configurations.Add(configuration);
            }

            _selectedConfiguration = null;
            SelectedConfiguration = selectedId.HasValue ? Configurations.FirstOrDefault(c => c.Id == selectedId.Value) : null;
        }

        /// <summary>
        /// Adds a copy of the picked configuration (a default one when none is picked) under the
        /// next free id, and picks it.
        /// </summary>
        public IWaterTubeConfiguration Add()
        {
            var creator = _creator ?? CwPlatform.ResolveNotNull<IWsSystemConfigurationCreator>();
            int id = Configurations.Count == 0 ? 1 : Configurations.Max(c => c.Id) + 1;
            var configuration = _selectedConfiguration != null ? creator.Create(id, _selectedConfiguration) : creator.Create(id);
            _service.AddConfiguration(configuration);
            Reload();
            SelectedConfiguration = configuration;
            return configuration;
        }

        /// <summary> Removes the picked configuration; does nothing when none is picked. </summary>
        public void Remove()
        {
            if (_selectedConfiguration == null)
            {
                return;
            }

            _service.RemoveConfiguration(_selectedConfiguration);
            _selectedConfiguration = null;
            Reload();
        }

        /// <summary> Applies the configurations to the pipes of the drawing. </summary>
        public void Update()
        {
            _service.UpdateConfigurationSettings();
        }
    }
}

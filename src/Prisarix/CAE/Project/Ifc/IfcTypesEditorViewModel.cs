using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Prisarix.CAE.Project.Ifc.Interfaces;

namespace Prisarix.CAE.Project.Ifc
{
    /// <summary>
    /// Главная ViewModel для работы с типами и перечислениями ifc-типов
    /// </summary>
    public sealed class IfcTypesEditorViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Интерфейс для сохранения справочников Ifc соответствий.
        /// </summary>
        readonly IIfcUserTypesPersistence _persistence;

        /// <summary>
        /// Интерфейс для предоставления объединенного ifc-каталога.
        /// </summary>
        private readonly IIfcProductInfosCatalog _catalog;

        /// <summary>
        /// Интерфейс для работы с маппингом.
        /// </summary>
        private readonly IIfcUserDescriptionsMapper _mapper;

        /// <summary>
        /// Коллекция ViewModel. Ключ - тип ifc-типа
        /// </summary>
        private readonly Dictionary<Type, IfcTypeUserSetupViewModel> _infoViewModels = new ();
        
        /// <summary>
        /// Обновленный и объединенный каталог всех ifc-типов.
        /// </summary>
        public IEnumerable<CwTypeComboboxItem> CwTypes { get; }
        
        /// <summary>
        /// Backing field only; the setter below always raises both notifications, even when the
        /// same item is set again.
        /// </summary>
        private CwTypeComboboxItem _selectedCwType;

        /// <summary>
        /// Выбранный тип
        /// </summary>
        public CwTypeComboboxItem SelectedCwType  
        {
            get => _selectedCwType;
            set
            {
                _selectedCwType = value;
                OnPropertyChanged(nameof(SelectedCwType));
                // The setup view-model is derived from the selected type, so bindings to it must
                // be refreshed whenever the selection changes.
                OnPropertyChanged(nameof(SelectedIfcTypeUserSetupViewModel));
            }
        }
        
        /// <summary>
        /// Вьюмодель для настроки маппинга выбранного ifc-типа
        /// </summary>
        public IfcTypeUserSetupViewModel SelectedIfcTypeUserSetupViewModel
        {
            get
            {
                // A null selection yields a null setup view-model, which the view receives as its
                // DataContext.
                var type = SelectedCwType?.Type;
                if (type is null)
                    return null;
                // View-models are cached per type, so edits made to one type survive switching to
                // another and back.
                if (_infoViewModels.TryGetValue(type, out var vm))
                    return vm;
                // Types without a stored mapping get a default description lazily, only when first
                // selected.
                var mappingDescription = _mapper.MapOrGetDefaultTypeDescription(type);
                vm = new IfcTypeUserSetupViewModel(type,
                    mappingDescription.ProductInfo,
                    mappingDescription.ProductTypeInfo,
                    mappingDescription.ProductPredefinedEnumInfo,
                    _catalog, _mapper);
                _infoViewModels.Add(type, vm);
                return vm;
            }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="catalog">Объединенный каталог всех ifc-типов.</param>
        /// <param name="mapper">Интерфейс для работы с маппингом.</param>
        /// <param name="persistence">Интерфейс для сохранения справочников Ifc соответствий.</param>
        public IfcTypesEditorViewModel(IIfcProductInfosCatalog catalog, IIfcUserDescriptionsMapper mapper,
            IIfcUserTypesPersistence persistence)
        {
            Guard.ThrowIf.Argument.IsNull(catalog, nameof(catalog));
            Guard.ThrowIf.Argument.IsNull(mapper, nameof(mapper));
            Guard.ThrowIf.Argument.IsNull(persistence, nameof(persistence));

            _persistence = persistence;
            _catalog = catalog;
            _mapper = mapper;

            // Items are sorted by their display text under the current culture, so the list order
            // follows the user's locale.
            CwTypes = catalog.PrisarixExportableTypes.AsEnumerable()
                .Select(static type => new CwTypeComboboxItem(type))
                .OrderBy(static item => item.ToString(), StringComparer.CurrentCulture)
                .ToList();

            // Existing mappings are pre-loaded into the cache; entries with a null type or
            // description are skipped rather than failing construction.
            foreach (var (type, typeDescription) in mapper.GetMappingDescriptions())
            {
                if (type is null || typeDescription is null)
                    continue;

                var viewModel = new IfcTypeUserSetupViewModel(type,
                    typeDescription.ProductInfo,
                    typeDescription.ProductTypeInfo,
                    typeDescription.ProductPredefinedEnumInfo,
                    catalog, mapper);
                // Add throws on a duplicate key, so the mapper must not return the same type
                // twice.
                _infoViewModels.Add(type, viewModel);
            }
        }
        
        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Обновить словарь данных
        /// </summary>
        public void Save()
        {
            // Only the persistence layer is asked to save; the mappings themselves are already
            // pushed to the mapper on every edit.
            _persistence.Save();
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.CAE.Project.Ifc.Interfaces;

namespace Prisarix.CAE.Project.Ifc
{
    /// <summary>
    /// View-model for a single Prisarix type mapping row.
    /// Holds all available options and tracks the currently selected values.
    /// Implements <see cref="INotifyPropertyChanged"/> so the view updates automatically.
    /// </summary>
    public sealed class IfcTypeUserSetupViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Contains the Prisarix element type that this view-model is editing.
        /// </summary>
        private readonly Type _prisarixType;

        /// <summary>
        /// Интерфейс для предоставления объединенного ifc-каталога.
        /// </summary>
        private readonly IIfcProductInfosCatalog _ifcProductInfosCatalog;
        
        /// <summary>
        /// Интерфейс для работы с маппингом.
        /// </summary>
        private readonly IIfcUserDescriptionsMapper _ifcUserDescriptionsMapper;

        /// <summary>
        /// The unfiltered product catalogue. Re-filtering is computed from this
        /// source rather than from <see cref="FilteredProductInfos"/>, so search
        /// edits never compound onto the previous filter result.
        /// </summary>
        private readonly IReadOnlyList<IfcProductInfo> _allProductInfos;
        
        /// <summary>
        /// Backing fields; the related setters keep at most one of _productTypeInfo and
        /// _predefinedEnumValue set.
        /// </summary>
        private IfcProductInfo _productInfo;
        private IfcProductTypeInfo _productTypeInfo;
        private string _predefinedEnumValue;
        private bool _isTypeMode;
        private string _productSearchText = string.Empty;
        
        /// <summary>
        /// отфильтрованный каталог Ifc элементов
        /// </summary>
        public IReadOnlyList<IfcProductInfo> FilteredProductInfos { get; private set; }
        
        /// <summary>
        /// состояние поиска
        /// Query the search string is built from.
        /// Updating it recalculates <see cref="FilteredProductInfos"/> and raises
        /// <see cref="INotifyPropertyChanged"/> for both properties.
        /// </summary>
        public string ProductSearchText
        {
            get => _productSearchText;
            set
            {
                // Setting an equal query does nothing, so repeated resets do not rebuild the list
                // or raise events.
                if (string.Equals(_productSearchText, value, StringComparison.Ordinal))
                    return;

                _productSearchText = value;
                FilteredProductInfos = FilterProducts(_productSearchText);
                OnPropertyChanged(nameof(ProductSearchText));
                OnPropertyChanged(nameof(FilteredProductInfos));
            }
        }
        
        /// <summary>
        /// Available element types for the selected product element.
        /// Changes when a new product is selected (e.g. different products have different type options).
        /// </summary>
        public IEnumerable<IfcProductTypeInfo> ProductTypeInfos
        {
            get
            {
                // With no product, or a product the catalogue has no mapping options for, the list
                // is empty rather than null.
                if (_productInfo is null
                    || !_ifcProductInfosCatalog.PossibleMappingInfosForProduct.TryGetValue(
                        _productInfo.Type, out var source))
                {
                    return Enumerable.Empty<IfcProductTypeInfo>();
                }

                return source.ProductTypeInfos.AsEnumerable();
            }
        }

        /// <summary>
        /// Available predefined enum values for the selected product.
        /// </summary>
        public IEnumerable<string> PredefinedEnumValues
        {
            get
            {
                if (_productInfo is null
                    || !_ifcProductInfosCatalog.PossibleMappingInfosForProduct.TryGetValue(
                        _productInfo.Type, out var source))
                {
                    return Enumerable.Empty<string>();
                }

                return source.PredefinedEnumValues.AsEnumerable();
            }
        }

        /// <summary>
        /// The currently selected product element.
        /// Setting a new value also refreshes <see cref="ProductTypeInfos"/>, <see cref="PredefinedEnumValues"/>
        /// and applies the mapping.
        /// </summary>
        public IfcProductInfo ProductInfo
        {
            get => _productInfo;
            set
            {
                // No equality check here: setting the same product still writes the mapping again.
                // When the product changes, a type or enum value not offered for the new
                // product is cleared.
                bool productChanged = !Equals(_productInfo, value);
                _productInfo = value;
                if (productChanged && !ProductTypeInfos.Contains(_productTypeInfo))
                    _productTypeInfo = null;
                if (productChanged && !PredefinedEnumValues.Contains(_predefinedEnumValue))
                    _predefinedEnumValue = null;
                ApplyMapping();
                OnPropertyChanged(nameof(ProductInfo));
                OnPropertyChanged(nameof(ProductTypeInfos));
                OnPropertyChanged(nameof(PredefinedEnumValues));
                OnPropertyChanged(nameof(ProductTypeInfo));
                OnPropertyChanged(nameof(PredefinedEnumValue));
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether the mapping uses an Ifc element type.
        /// </summary>
        /// <remarks>When set to <see langword="true"/>, the predefined enum value is cleared; when <see
        /// langword="false"/>, the element type is cleared.</remarks>
        public bool IsTypeMode
        {
            get => _isTypeMode;
            set
            {
                if (_isTypeMode == value)
                    return;

                _isTypeMode = value;

                // Clearing the value that belongs to the other mode keeps the mapping from holding
                // both a type and an enum value.
                if (_isTypeMode)
                    _predefinedEnumValue = null;
                else
                    _productTypeInfo = null;

                ApplyMapping();
                OnPropertyChanged(nameof(IsTypeMode));
                OnPropertyChanged(nameof(IsPredefinedEnumMode));
                OnPropertyChanged(nameof(ProductTypeInfo));
                OnPropertyChanged(nameof(PredefinedEnumValue));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the mapping uses a predefined enum value.
        /// </summary>
        public bool IsPredefinedEnumMode => !_isTypeMode;

        /// <summary>
        /// The currently selected element type.
        ///     Setting a new value clears the predefined enum value
        ///     and applies the mapping.
        /// </summary>
        public IfcProductTypeInfo ProductTypeInfo
        {
            get => _productTypeInfo;
            set
            {
                // Choosing a type always clears the enum value, even when the new type is null.
                _productTypeInfo = value;
                _predefinedEnumValue = null;
                ApplyMapping();
                OnPropertyChanged(nameof(ProductTypeInfo));
                OnPropertyChanged(nameof(PredefinedEnumValue));
            }
        }

        /// <summary>
        /// The currently selected predefined enum value.
        /// Setting a new value clears the element type
        ///     and applies the mapping.
        /// </summary>
        public string PredefinedEnumValue
        {
            get => _predefinedEnumValue;
            set
            {
                // Choosing an enum value always clears the type; IsTypeMode is not changed here.
                _predefinedEnumValue = value;
                _productTypeInfo = null;
                ApplyMapping();
                OnPropertyChanged(nameof(PredefinedEnumValue));
                OnPropertyChanged(nameof(ProductTypeInfo));
            }
        }

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">
        ///     Name of the changed property.
        /// </param>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Filters the unfiltered product catalogue by <paramref name="search"/>.
        /// An empty or <c>null</c> query returns the whole catalogue, so a freshly
        /// opened popup lists every product; otherwise only products whose type
        /// name contains the query (case-insensitive) are returned.
        /// </summary>
        private IReadOnlyList<IfcProductInfo> FilterProducts(string search)
        {
            // The same list instance is returned for an empty query, so the list is never copied
            // for the default view.
            if (string.IsNullOrEmpty(search))
                return _allProductInfos;

            return _allProductInfos
                .Where(info => info is not null
                               && info.Type.Name.Contains(search, StringComparison.OrdinalIgnoreCase))
                .ToList();
        }

        /// <summary>
        /// Creates a new view-model for one type mapping row.
        /// </summary>
        /// <param name="prisarixType">Тип Prisarix, для которого сейчас редактируют маппинг.</param>
        /// <param name="productInfo">Начальный продукт Ifc для этой строки.</param>
        /// <param name="productTypeInfo">Начальный тип Ifc для этой строки, если он есть.</param>
        /// <param name="productPredefinedEnumInfo">Начальное перечисление Ifc для этой строки, если оно есть.</param>
        /// <param name="ifcProductInfosCatalog">Агрегированный каталог Ifc.</param>
        /// <param name="ifcUserDescriptionsMapper">Mapper, в котором хранится маппинг.</param>
        public IfcTypeUserSetupViewModel(Type prisarixType,
            IfcProductInfo productInfo,
            IfcProductTypeInfo productTypeInfo,
            IfcProductPredefinedEnumInfo productPredefinedEnumInfo,
            IIfcProductInfosCatalog ifcProductInfosCatalog,
            IIfcUserDescriptionsMapper ifcUserDescriptionsMapper)
        {
            Guard.ThrowIf.Argument.IsNull(prisarixType, nameof(prisarixType));
            // A product is required, but the type and enum values may be null.
            Guard.ThrowIf.Argument.IsNull(productInfo, nameof(productInfo));
            Guard.ThrowIf.Argument.IsNull(ifcProductInfosCatalog, nameof(ifcProductInfosCatalog));
            Guard.ThrowIf.Argument.IsNull(ifcUserDescriptionsMapper, nameof(ifcUserDescriptionsMapper));

            _prisarixType = prisarixType;
            _productInfo = productInfo;
            _productTypeInfo = productTypeInfo;
            // Only the enum's Value string is kept; the info object itself is not stored.
            _predefinedEnumValue = productPredefinedEnumInfo?.Value;
            // Type mode is inferred from the initial data: having a type means type mode,
            // otherwise enum mode.
            _isTypeMode = _productTypeInfo != null;
            _ifcProductInfosCatalog = ifcProductInfosCatalog;
            _ifcUserDescriptionsMapper = ifcUserDescriptionsMapper;

            ConstantList<IfcProductInfo> productInfos = _ifcProductInfosCatalog.ProductInfos;
            // An invalid or empty catalogue becomes an empty list, so filtering never works on
            // null.
            _allProductInfos = productInfos.IsValidAndNotEmpty
                ? productInfos.ToList()
                : new List<IfcProductInfo>();
            FilteredProductInfos = _allProductInfos;
        }

        /// <summary>
        /// Saves the current selection (product + type, or product + enum) to the mapper.
        /// Called internally whenever the user changes any mapping property value
        /// </summary>
        private void ApplyMapping()
        {
            // Without a product there is nothing to map, so the change stays local and is not
            // pushed to the mapper.
            if (_productInfo is null)
                return;
            // Each call sends the whole current selection, so the latest edit always overwrites
            // the earlier mapping for this type.
            _ifcUserDescriptionsMapper.AddMapping(
                _prisarixType,
                _productInfo,
                _productTypeInfo,
                _predefinedEnumValue);
        }
    }
}

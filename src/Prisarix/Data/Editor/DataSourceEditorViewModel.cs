using System.Collections.Generic;
using Prisarix.Reflection;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Utils;

namespace Prisarix.Data.Editor
{
    /// <summary>
    /// Представлениие для редактора свойства источника данных
    /// </summary>
    public sealed class DataSourceEditorViewModel
    {
        /// <summary>
        /// Модель представления свойства
        /// </summary>
        private readonly PropertyViewModel _propertyViewModel;

        /// <summary>
        /// Загрузчик источников данных
        /// </summary>
        private readonly DataBaseMager.IGlbDbLoader _glbDbLoader = CwPlatform.ResolveNotNull<DataBaseMager.IGlbDbLoader>();

        /// <summary>
        /// ViewModel для редактора свойства источника данных
        /// </summary>
        /// <param name="propertyViewModel">Модель представления свойства</param>
        public DataSourceEditorViewModel(PropertyViewModel propertyViewModel)
        {
            _propertyViewModel = propertyViewModel;
        }

        /// <summary>
        /// Все доступные источники данных
        /// </summary>
        public IList<IDataBaseInfo> DataSources
        {
            get
            {
                // Refreshed on every read, so each time the binding reads the combo box items the
                // data base list is reloaded.
                _glbDbLoader.RefreshDataBaseList();
                return _glbDbLoader.DataBase.AllSources;
            }
        }

        /// <summary>
        /// Выбранный источник данных
        /// </summary>
        public IDataBaseInfo DataSource
        {
            // The property value arrives wrapped in an ObjectTypeDescriptor; anything else reads
            // as no selection.
            get => (_propertyViewModel.Property.GetValue(_propertyViewModel.Instance) as ObjectTypeDescriptor)?.Object as IDataBaseInfo;
            set
            {
                // Only a source from the loaded list is written; any other value is ignored and
                // leaves the property unchanged.
                if (!_glbDbLoader.DataBase.AllSources.Contains(value))
                    return;
                _propertyViewModel.Value = value;
            }
        }
    }
}

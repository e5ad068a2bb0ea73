using Prisarix.Data.DbTableItem;
using Prisarix.Reflection;
using System;
using System.ComponentModel;

namespace Prisarix.Data.Forms.WPF
{
    /// <summary>
    /// Модель представления пользовательский контрол просмотра таблицы в виде datagrid
    /// </summary>
    public sealed class DbTableItemDataGridViewerViewModel: INotifyPropertyChanged
    {
        private IItemObject _dataObject;

        /// <summary>
        /// Получить или задать оболочку объекта
        /// </summary>
        public IItemObject DataObject
        {
            get { return _dataObject; }
            set
            {
                _dataObject = value;
                // SelectedItem and TableName are derived from this value, so both are announced
                // when it changes.
                OnPropertyChanged("SelectedItem");
                OnPropertyChanged(nameof(TableName));
            }
        }

        /// <summary>
        /// Получить или задать имя таблицы
        /// </summary>
        public string TableName
        {
            // Empty text, not null, when nothing is selected or the object is not an IDbTableItem.
            get { return SelectedItem == null ? string.Empty : SelectedItem.DbName; }
            set
            {
                // Ignored when no table is selected, so the edit is neither applied nor saved.
                if (SelectedItem == null)
                    return;
                
                SelectedItem.DbName = value;
                // A rename is saved right away, same as row changes.
                SaveObject();
            }
        }

        /// <summary>
        /// Получить выделенный объект
        /// </summary>
        public IDbTableItem SelectedItem => _dataObject?.Object as IDbTableItem;

        /// <inheritdoc/>
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        
        /// <summary>
        /// Сохраняет изменения объекта
        /// </summary>
        public void SaveObject()
        {
            // Does nothing when no object is set.
            DataObject?.SaveObject(DataObject.Object);
        }
    }
}

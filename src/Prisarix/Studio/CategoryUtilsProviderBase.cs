using System;
using System.ComponentModel;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio
{
    /// <summary>
    /// Базовый класс для поставщиков категорий
    /// </summary>
    public abstract class CategoryUtilsProviderBase : ICategoryUtilsProvider, ICategoryProvider, INotifyPropertyChanged
    {
        /// <summary>
        /// Категория
        /// </summary>
        public abstract string Category { get; set; }

        /// <summary>
        /// Событие происходит пред изменением категории
        /// </summary>
        [field: NonSerialized]
        public event CancelEventHandler CategoryChanging;

        /// <summary>
        /// Событие происходит после изменения категории
        /// </summary>
        [field: NonSerialized]
        public event EventHandler CategoryChanged;

        /// <summary>
        /// Explicit implementation that routes the call made by CategoryUtils to the protected
        /// method.
        /// </summary>
        void ICategoryUtilsProvider.OnCategoryChanged()
        {
            OnCategoryChanged();
        }

        /// <summary>
        /// Вызывает событие у объекта, пре изменения категории
        /// </summary>
        /// <returns>Значение указываюзщее продолжать ли работу</returns>
        protected bool OnCategoryChanging()
        {
            // With no subscribers the change is allowed. Otherwise any handler that sets Cancel
            // vetoes it.
            if (CategoryChanging != null)
            {
                CancelEventArgs e = new CancelEventArgs();
                CategoryChanging(this, e);

                return !e.Cancel;
            }

            return true;
        }

        /// <summary>
        /// Вызывает метод при изменении категории
        /// </summary>
        protected void OnCategoryChanged()
        {
            if (CategoryChanged != null)
            {
                CategoryChanged(this, EventArgs.Empty);
            }

            // PropertyChanged for "Category" follows CategoryChanged on every call, even when
            // CategoryChanged has no subscribers.
            InvokePropertyChanged(new PropertyChangedEventArgs("Category"));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public, so any caller can raise PropertyChanged with an arbitrary property name.
        /// </summary>
        public void InvokePropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
    }
}

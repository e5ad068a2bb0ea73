/*
 * Base for the options model shown by a floating property page. Derived classes supply toolbar
 * buttons, a title and the recently used configurations, and they apply or remove one of those
 * configurations. Property change notification is raised by hand, and NotifyAllProperties
 * announces the derived collections again in one call.
 */
using System.Collections.Generic;
using Prisarix.Studio.Forms;
using Prisarix.Platform.UI;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Localization;
using Prisarix.Utils;

namespace Prisarix.Acad.FloatingPropertyPage
{
    public abstract class FloatingPropertyPageViewModel : INotifyPropertyChanged
    {
        public string LastUsedOptionsText => PlatformUILocalizationDictionary._________.GetLocalizedString();

        /// <summary>
        /// The toolbar is filled from the base constructor, so a derived GetToolStripItems runs
        /// before the derived constructor body and cannot rely on fields set there.
        /// </summary>
        protected FloatingPropertyPageViewModel() => FillToolbar();

        public ObservableCollection<PropertyGridButtonCommandItem> ToolbarItems { get; set; }

        public bool ShowToolbar => ToolbarItems.Count > 0;

        /// <summary>
        /// Replaces ToolbarItems with a new collection without raising a change. Callers follow it
        /// with NotifyAllProperties so bound views pick up the new instance.
        /// </summary>
        public void FillToolbar()
        {
            ToolbarItems = new();

            var btnList = GetToolStripItems();

            foreach (var commandItem in btnList)

                ToolbarItems.Add(commandItem);
        }

        protected abstract IEnumerable<PropertyGridButtonCommandItem> GetToolStripItems();

        public abstract string Title { get; }

        public abstract IEnumerable<LastSelectedMenuItem> LastUsedOptions { get; }

        public abstract bool ShowLastUsedOptions { get; }

        public abstract void SetFromLastUsedData(LastSelectedMenuItem lastUsedCanalOptionsItem);

        public abstract void RemoveLastUsed(LastSelectedMenuItem lastUsedCanalOptionsItem);

        public void NotifyAllProperties()
        {
            OnPropertyChanged(nameof(ShowLastUsedOptions));
            OnPropertyChanged(nameof(LastUsedOptions));
            OnPropertyChanged(nameof(ShowToolbar));
            OnPropertyChanged(nameof(ToolbarItems));
        }

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new(propertyName));
        }

        #endregion
    }
}

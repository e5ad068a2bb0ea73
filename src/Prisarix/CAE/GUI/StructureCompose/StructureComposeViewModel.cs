/*
 * View model for the structure tree of one root object. It builds the item hierarchy from the root
 * and wraps a tree toolbar view model with an optional filter. It tracks the selected item with
 * change notification. Edits to the selected object save that object, and UpdateAndSaveRootObject
 * saves and redraws the root. When the tree view model reports a removed vertical-structure
 * object, the owner's structure is updated.
 */
namespace Prisarix.CAE.GUI.StructureCompose
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using Acad;
    using Acad.Objects;
    using Platform.Localization;
    using Studio.Tree;
    using TreeAcadObject;
    using TreeWithToolBar;

    public class StructureComposeViewModel : IStructureComposeViewModel, INotifyPropertyChanged
    {
        private IItem _selectedItem;

        public StructureComposeViewModel(IAcadObject rootObject, Predicate<IItem> filter = null)
        {
            Guard.ThrowIf.Argument.IsNull(rootObject, nameof(rootObject));

            TreeViewModel = new TreeWithToolBarViewModel(filter);
            RootItem = ItemContainerAT.Build(rootObject);
            RootObject = rootObject;
            // The sender is expected to be an IAcadObject. Its MainAcadNodeOwner is updated only
            // if it is an IDynamicStructure; otherwise the event has no effect.
            TreeViewModel.OnVerticalStructObjectRemoved += UpdateVerticalObjectStructure;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets заголовок окна
        /// </summary>
        public string Title => GetTitle();

        /// <summary>
        /// No icon by default; derived view models can override this.
        /// </summary>
        public virtual Icon Icon => null;

        public TreeWithToolBarViewModel TreeViewModel { get; }
        
        public IItem RootItem { get; }

        public IItem SelectedItem
        {
            get => _selectedItem;
            set
            {
                // Assigning an equal value raises no PropertyChanged event.
                if(Equals(_selectedItem, value))
                    return;

                _selectedItem = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Yields null when the selection is not an ItemContainer or its owner is not an
        /// IAcadObject.
        /// </summary>
        public IAcadObject SelectedObject => (SelectedItem as ItemContainer)?.ContainerOwner as IAcadObject;

        protected IAcadObject RootObject { get; }

        public virtual void OnSelectedObjectPropertyChanged()
        {
            // Title is computed from RootObject on every read, so it is re-announced on every
            // property edit.
            OnPropertyChanged(nameof(Title));

            if (!(_selectedItem is ItemContainer selected))
                return;

            // Only the selected object is saved here. The root is saved separately by
            // UpdateAndSaveRootObject.
            if (selected.ContainerOwner is IAcadObject changedObj)
                changedObj.Save();
        }

        public void UpdateAndSaveRootObject()
        {
            RootObject.Save();

            if (RootObject is IObjectView objView)
                objView.UpdateView(false);
        }

        private void UpdateVerticalObjectStructure(object sender, EventArgs e)
        {
            var ownerProvider = (sender as IAcadObject)?.MainAcadNodeOwner;
            (ownerProvider as IDynamicStructure)?.UpdateStructure();
        }

        protected virtual string GetTitle()
        {
            // The result is the localized word for structure followed by the root's TitleName in
            // parentheses.
            return LocalizationManager.Localize(PlatformLocalizationDictionary.Структура) + " (" + RootObject.TitleName + ")";
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

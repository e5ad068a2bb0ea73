/*
 * Drives a tree toolbar. Five fixed buttons (add, erase, up, down, add utility set) run
 * RelayCommands that act on the owner of the selected ItemContainer, and extra buttons are built
 * from the menu items that owner provides. The view sets SelectedItem, and each change schedules a
 * rebuild of the extra buttons on the dispatcher. The actions are passed to
 * StructureComposeManager, and the SelectionChanged and SelectionCleared events tell the view
 * which node to select afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using Prisarix.Acad;
using Prisarix.Acad.StructureCompose;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Commands;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Controls.UI.Localization;
using Prisarix.AgentChat.Presentation;
using RelayCommand = Prisarix.Platform.UI.Commands.RelayCommand;

namespace Prisarix.CAE.GUI.TreeWithToolBar
{
    public sealed class TreeWithToolBarViewModel : INotifyPropertyChanged
    {
        public event EventHandler<ObjectArg> SelectionChanged;
        public event EventHandler<EventArgs> SelectionCleared;
        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler OnVerticalStructObjectRemoved;

        /// <summary>
        /// Holds only the extra buttons of the current selection, so a rebuild removes them and
        /// leaves fixed and inserted buttons in place.
        /// </summary>
        private readonly List<ToolBarButtonModel> _extraButtons = new List<ToolBarButtonModel>();
        private IItem _selectedItem;
        /// <summary>
        /// The dispatcher of the thread that constructs the view model; extra-button rebuilds run
        /// on it.
        /// </summary>
        private readonly Dispatcher _dispatcher = Dispatcher.CurrentDispatcher;

        public Predicate<IItem> Filter { get; }

        public TreeWithToolBarViewModel(Predicate<IItem> filter = null)
        {
            Filter = filter;

            AddCommand = new RelayCommand(Add, CanAdd);
            EraseCommand = new RelayCommand(Erase, CanErase);
            UpCommand = new RelayCommand(Up, CanUp);
            DownCommand = new RelayCommand(Down, CanDown);
            AddUtilitySetCommand = new RelayCommand(AddUtilitySet, CanAddUtilitySet);

            ToolBarItems = new ObservableCollection<ToolBarButtonModel>
            {
                new ToolBarButtonModel("_addButton", Prisarix.Studio.Images.ДобавитьОбъект, LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.СоздатьОбъект), AddCommand),
                new ToolBarButtonModel("_eraseButton", Prisarix.Studio.Images.УдалитьОбъект, LocalizationManagerExtension.GetLocalizedString(StudioKitLocalizationDictionary.УдалитьОбъект), EraseCommand),
                new ToolBarButtonModel("_upButton", Prisarix.Studio.Images.ПереместитьНаверх, LocalizationManagerExtension.GetLocalizedString(ControlsUILocalizationDictionary.TopHintKey), UpCommand),
                new ToolBarButtonModel("_downButton", Prisarix.Studio.Images.ПереместитьНизу, LocalizationManagerExtension.GetLocalizedString(ControlsUILocalizationDictionary.BottomHintKey), DownCommand),
                new ToolBarButtonModel("_addUtilitySetButton", Prisarix.Acad.Images.РедакцияОбъекта, LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ДобавитьИндивидуальнуюКомплектацию), AddUtilitySetCommand)
            };
        }

        public IItem SelectedItem
        {
            get => _selectedItem;
            set
            {
                // The Equals check stops repeated setting of the same item from raising
                // PropertyChanged or scheduling a rebuild.
                if (Equals(_selectedItem, value)) return;

                _selectedItem = value;
                OnPropertyChanged();
                // Deferred at Loaded priority. Each queued rebuild reads _selectedItem when it
                // runs and first removes the buttons of the previous rebuild. After quick changes
                // to A and then B, both runs build B's buttons, and only the last run's set
                // remains.
                _dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(RefreshExtraItems));
            }
        }

        public ObservableCollection<ToolBarButtonModel> ToolBarItems { get; }

        public void InsertAdditionalButton(ToolBarButtonModel additionalButton, int index)
        {
            Guard.ThrowIf.Argument.IsNull(additionalButton, nameof(additionalButton));

            // The index must be from 0 to the button count or Insert throws. These buttons are not
            // tracked in _extraButtons, so rebuilds keep them.
            ToolBarItems.Insert(index, additionalButton);
        }

        #region Extra Items

        private void RefreshExtraItems()
        {
            ToolBarItems.RemoveRange(_extraButtons);
            _extraButtons.Clear();

            // Returns with the toolbar free of extra buttons when nothing is selected or the owner
            // provides no menu items.
            if (!(_selectedItem is ItemContainer c) || !(c.ContainerOwner is IContainerMenuItemsProvider m)) return;

            foreach (ContextMenuCommandItem menuItem in m.GetMenuItems())
            {
                AddExtraButtons(menuItem);
            }
        }

        private void AddExtraButtons(ContextMenuCommandItem menuItem)
        {
            IItemContainerOwner owner = (_selectedItem as ItemContainer)?.ContainerOwner;
            // Breadth-first: a menu item comes first, then its children level by level, and each
            // becomes a button at the end of the toolbar. For A with children B and C, and D under
            // B, the order is A, B, C, D.
            var queue = new Queue<ContextMenuCommandItem>();
            queue.Enqueue(menuItem);
            while (queue.TryDequeue(out ContextMenuCommandItem item))
            {
                ToolBarButtonModel extraButton = CreateExtraButton(item, owner);
                _extraButtons.Add(extraButton);
                ToolBarItems.Add(extraButton);
                foreach (ContextMenuCommandItem innerItem in item.CommandItems)
                {
                    queue.Enqueue(innerItem);
                }
            }
        }

        private ToolBarButtonModel CreateExtraButton(ContextMenuCommandItem commandItem, IItemContainerOwner owner)
        {
            // The owner is captured when the button is built. A click ignores the command
            // parameter, calls the item's delegate with an empty item list, then asks the view to
            // select the owner's node again.
            RelayCommand command = new RelayCommand(_ =>
            {
                commandItem.ClickDelegate?.Invoke(new MenuItemClickEventArgs(
                    new List<IItem>(), null, null));

                if (owner != null)
                {
                    SelectionChanged?.Invoke(this, new ObjectArg(owner));
                }
            });

            return new ToolBarButtonModel(commandItem.AutomationId, commandItem.Image, commandItem.ToolTip, command);
        }

        #endregion Extra Items

        #region Buttons logic : Add, Erase, Up, Down

        private RelayCommand AddCommand { get; }
        private RelayCommand EraseCommand { get; }
        private RelayCommand UpCommand { get; }
        private RelayCommand DownCommand { get; }

        private RelayCommand AddUtilitySetCommand { get; }

        private bool CanAdd(object parameter)
            => CanExecuteCommand(structureCompose => structureCompose.IsCanAddToObj);
        private bool CanErase(object parameter)
            => CanExecuteCommand(structureCompose => structureCompose.IsCanRemoveObj);
        private bool CanUp(object parameter)
            => CanExecuteCommand(structureCompose => structureCompose.IsCanUpObj);
        private bool CanDown(object parameter)
            => CanExecuteCommand(structureCompose => structureCompose.IsCanDownObj);
        /// <summary>
        /// Unlike the other commands, it needs an ICaePersonalUtilitySet owner, not an
        /// IStructureCompose.
        /// </summary>
        private bool CanAddUtilitySet(object parameter)
            => SelectedItem is ItemContainer c && c.ContainerOwner is ICaePersonalUtilitySet;

        private bool CanExecuteCommand(Predicate<IStructureCompose> predicate)
        {
            // False when nothing is selected or the owner isn't IStructureCompose; otherwise the
            // flag the predicate reads.
            if (!(SelectedItem is ItemContainer c) || !(c.ContainerOwner is IStructureCompose s))
                return false;
            return predicate(s);
        }

        private void Add(object parameter)
        {
            // Rechecks the can-execute rule, since Execute may be called directly without it.
            if (!CanAdd(parameter) || !(SelectedItem is ItemContainer c)) return;

            var arg = new ObjectArg(c.ContainerOwner);
            StructureComposeManager.OnAdd(this, arg);
        }

        private void Erase(object parameter)
        {
            if (!CanErase(parameter) || !(SelectedItem is ItemContainer c)) return;

            var arg = new ObjectArg(c.ContainerOwner);
            StructureComposeManager.OnErase(this, arg);
            // The manager gets the first chance. When it doesn't mark the argument handled, an
            // IAcadObject is removed from its parent; a root without a parent stays.
            if (!arg.Handled && c.ContainerOwner is IAcadObject o)
            {
                IAcadObject parent = o.ParentObject;

                if (parent == null) return;

                parent.RemoveChild(o);

                if (o is Prisarix.Acad.NetBuilder.IVerticalStructDevice)
                {
                    // For vertical struct devices, raised with the parent as sender.
                    OnVerticalStructObjectRemoved?.Invoke(parent, EventArgs.Empty);
                }
            }

            // Checked after a handled erase too, whichever side removed the object; a dead object
            // has no node left to keep selected.
            if (c.ContainerOwner is IAcadObject aao && !aao.IsObjectAlive)
            {
                SelectionCleared?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Up(object parameter)
        {
            if (!CanUp(parameter) || !(SelectedItem is ItemContainer c)) return;

            var arg = new ObjectArg(c.ContainerOwner);
            // MoveChildUp is handed over as the move to perform; it reads SelectedItem when it is
            // called.
            StructureComposeManager.OnUp(this, arg, MoveChildUp);

            // Raised whether or not the move happened, so the view selects the moved object's node
            // again.
            SelectionChanged?.Invoke(this, arg);
        }

        private void MoveChildUp()
        {
            if (!(SelectedItem is ItemContainer c) || !(c.ContainerOwner is IAcadObject o)) return;

            // An object without a parent is not moved.
            o.ParentObject?.UpChild(o);
        }

        private void Down(object parameter)
        {
            if (!CanDown(parameter) || !(SelectedItem is ItemContainer c)) return;

            var arg = new ObjectArg(c.ContainerOwner);
            StructureComposeManager.OnDown(this, arg, MoveChildDown);

            // As with Up, the view reselects the object after the move.
            SelectionChanged?.Invoke(this, arg);
        }

        private void MoveChildDown()
        {
            if (!(SelectedItem is ItemContainer c) || !(c.ContainerOwner is IAcadObject o))
                return;

            o.ParentObject?.DownChild(o);
        }

        private void AddUtilitySet(object parameter)
        {
            if (!CanAddUtilitySet(parameter) || !(SelectedItem is ItemContainer c)) return;

            var arg = new ObjectArg(c.ContainerOwner);
            StructureComposeManager.OnAddUtilitySet(this, arg);
        }

        #endregion Buttons logic : Add, Erase, Up, Down

        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}

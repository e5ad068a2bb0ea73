/*
 * View model for one property-grid row, tying a PropertyDescriptor and its owning object to an
 * editor element created by EditorManager. The owner is resolved through
 * CustomTypeDescriptor.GetPropertyOwner. Load must run before members such as Name or Value are
 * read, because they dereference Property. Reading Value converts to a string with the type
 * converter unless a merged descriptor reports differing values. Writing converts back, skips
 * unchanged values, and brackets the set with BeforeInstanceValueChanged and InstanceValueChanged.
 * When the value is itself an ICustomTypeDescriptor, child view models are built and their change
 * events are relayed through weak event managers, so a nested edit surfaces at every ancestor. The
 * advanced menu and image are refreshed after each change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using JetBrains.Annotations;
using Prisarix.Controls.UI.Localization;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.UI;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Reflection;
using Prisarix.Studio.PropertyGrid.Merge;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System.Collections.ObjectModel;
using Prisarix.Wpf.WeekEventManagers;

namespace Prisarix.Studio.WPF.PropertyGrid
{
    /// <summary>
    /// Модель свойства
    /// </summary>
    public sealed class PropertyViewModel : INotifyPropertyChanged, ICwWeakEventListener
    {
        /// <summary>
        /// Items are appended in place by LoadAdvancedMenu; only the setter replaces the list.
        /// </summary>
        [NotNull]
        private List<ContextMenuCommandItem> _advancedOptionsMenu = new List<ContextMenuCommandItem>();

        [NotNull]
        private string _advancedOptionsToolTip = LocalizationManagerExtension.GetLocalizedString(ControlsUILocalizationDictionary.ДополнительныеДействия);

        bool _showAdvancedOptions;

        [CanBeNull]
        private ImageSource _advancedOptionsMenuImage;

        /// <summary>
        /// A List raises no change events, so in-place edits made by LoadAdvancedMenu raise the
        /// notification themselves.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        public List<ContextMenuCommandItem> AdvancedOptionsMenu
        {
            get => _advancedOptionsMenu;
            set
            {
                _advancedOptionsMenu = value;
                NotifyPropertyChanged(nameof(AdvancedOptionsMenu));
            }
        }

        /// <summary>
        /// Menu passed to Load; its items come before those from the property's own attributes.
        /// </summary>
        [CanBeNull]
        private AdvancedMenuItemAttribute GeneralAdvancedMenu { get; set; }

        /// <summary>
        /// Подсказка для кнопки с дополнительными операциями
        /// </summary>
        [NotNull]
        public string AdvancedOptionsToolTip
        {
            get => _advancedOptionsToolTip;
            set
            {
                _advancedOptionsToolTip = value;
                NotifyPropertyChanged(nameof(AdvancedOptionsToolTip));
            }
        }

        /// <summary>
        /// Изображение на кнпке меню с дополнительными операциями
        /// </summary>
        [CanBeNull]
        public ImageSource AdvancedOptionsMenuImage
        {
            get => _advancedOptionsMenuImage;
            set
            {
                _advancedOptionsMenuImage = value;
                NotifyPropertyChanged(nameof(AdvancedOptionsMenuImage));
            }
        }

        /// <summary>
        /// Отображение кнопки со списком операций
        /// </summary>
        public bool ShowAdvancedOptions
        {
            get => _showAdvancedOptions;
            set
            {
                _showAdvancedOptions = value;
                NotifyPropertyChanged(nameof(ShowAdvancedOptions));
            }
        }

#nullable disable
        /// <summary>
        /// Rebuilds the advanced menu from GeneralAdvancedMenu plus the property's
        /// AdvancedMenuItemAttribute set. With no attributes it returns before touching anything.
        /// For a read-only property it returns after clearing, before any item is added. Each item
        /// is wrapped so a click raises the before and after instance-change handling of this view
        /// model.
        /// </summary>
        private void LoadAdvancedMenu()
        {
            var allMenus = new List<AdvancedMenuItemAttribute>();
            if (GeneralAdvancedMenu != null)
            {
                allMenus.Add(GeneralAdvancedMenu);
            }
            allMenus.AddRange(Property.Attributes.OfType<AdvancedMenuItemAttribute>().ToList());
            if (allMenus.Count == 0)
            {
                return;
            }
            if (AdvancedOptionsMenu.Count > 0)
            {
                AdvancedOptionsMenu.Clear();
                NotifyPropertyChanged(nameof(AdvancedOptionsMenu));
            }
            if (Property.IsReadOnly)
            {
                return;
            }
            AdvancedMenuItemAttribute firstMenu = null;

            foreach (var menuAttribute in allMenus)
            {
                foreach (var contextMenuCommandItem in menuAttribute.GetMenuItems(Property, Instance))
                {
                    contextMenuCommandItem.BeforeClickDelegate += _ => OnBeforeValueOnInstanceChanged();
                    contextMenuCommandItem.ClickDelegate += _ => OnValueOnInstanceChanged();
                    _advancedOptionsMenu.Add(contextMenuCommandItem);
                    // The first attribute that actually yields an item supplies the button image;
                    // attributes yielding nothing are skipped.
                    firstMenu ??= menuAttribute;
                }
            }
            if (firstMenu != null)
            {
                AdvancedOptionsMenuImage = CwPlatform.ResolveNotNull<IImageSourceCache>().GetImage(firstMenu.MenuImage).ToImageSource();
                NotifyPropertyChanged(nameof(AdvancedOptionsMenu));
            }
            // The button shows only when at least one item was added.
            ShowAdvancedOptions = firstMenu != null;
        }

        /// <summary>
        /// Провайдер изображения для свойства ранее заданного типа
        /// </summary>
        public IPropertyImageProvider PropertyImageProvider { get;  }
        // ReSharper disable once UnusedAutoPropertyAccessor.Global

        /// <summary>
        /// Менеджер редакторов свойств
        /// </summary>
        [NotNull]
        public EditorManager EditorManager { get;}

        // ReSharper disable once FlagArgument
        public PropertyViewModel([NotNull] EditorManager editorManager, IPropertyImageProvider imageProvider = null)
        {
            EditorManager = editorManager;
            PropertyImageProvider = imageProvider;
            Children = new ObservableCollection<PropertyViewModel>();
            // The delegate is stored once so RemoveValueChanged receives the same instance that
            // AddValueChanged registered.
            _propertyValueChangedHandler = OnPropertyValueChanged;
        }

        /// <summary>
        /// Used for nested rows. It loads immediately and allows the cached editor.
        /// </summary>
        private PropertyViewModel([NotNull] PropertyDescriptor property, [CanBeNull] PropertyViewModel parent, [CanBeNull] ICustomTypeDescriptor typeDescriptor, [NotNull] EditorManager editorManager, IPropertyImageProvider imageProvider = null)
            : this(editorManager, imageProvider)
        {
            Parent = parent;
            // Example: a parent at level 1 gives 2; a row without a parent is 0.
            Level = parent?.Level + 1 ?? 0;
            Load(typeDescriptor, property, true);
        }

        /// <summary>
        /// Raised by the descriptor's value-changed notification; triggers a full refresh.
        /// </summary>
        private void OnPropertyValueChanged(object sender, EventArgs e)
        {
            OnValueChanged();
        }

        public event EventHandler BeforeInstanceValueChanged;

        public event EventHandler InstanceValueChanged;

        // ReSharper disable once MemberCanBePrivate.Global
        // ReSharper disable once UnusedMethodReturnValue.Global
        public void InvokeInstanceValueChanged(EventArgs e)
        {
            InstanceValueChanged?.Invoke(this, e);
        }

        private void InvokeBeforeInstanceValueChanged(EventArgs e)
        {
            BeforeInstanceValueChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Instance is computed from the current Property. The unsubscribe therefore runs against
        /// the old owner and the subscribe against the new one.
        /// </summary>
        [CanBeNull]
        public PropertyDescriptor Property
        {
            get => _property;
            private set
            {
                _property?.RemoveValueChanged(Instance, _propertyValueChangedHandler);
                _property = value;
                _property?.AddValueChanged(Instance, _propertyValueChangedHandler);
            }
        }

        /// <summary>
        /// Имя свойства
        /// </summary>
        [CanBeNull]
        public string Name => Property.DisplayName;

        /// <summary>
        /// Редактор свойства
        /// </summary>
        [CanBeNull]
        public FrameworkElement Editor
        {
            // Created by Load through EditorManager; cleared by Reset.
            get => _editor;
            private set
            {
                _editor = value;
                NotifyPropertyChanged(nameof(Editor));
            }
        }

        /// <summary>
        /// Родитель данного свойства
        /// </summary>
        [CanBeNull]
        public PropertyViewModel Parent { get; }

        /// <summary>
        /// Nesting depth used for indentation; fixed at construction.
        /// </summary>
        public int Level { get; }

        [CanBeNull]
        internal PropertyCategory PropertyCategory { get; set; }

        [CanBeNull]
        public string PropertyTab { get; set; }

        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        [CanBeNull]
        public ObservableCollection<PropertyViewModel> Children { get; }

        /// <summary>
        /// Every set rebuilds Children, even when the value does not change.
        /// </summary>
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;
                UpdateChildren();
                NotifyPropertyChanged(nameof(IsExpanded));
            }
        }

        /// <summary>
        /// Reflects Children as last built, so it is false for a collapsed nested row.
        /// </summary>
        public bool HasChildren
        {
            get => Children.Count > 0;
        }

        /// <summary>
        /// Описание свойства
        /// </summary>
        [CanBeNull]
        public object Description => Property.Description;

        /// <summary>
        /// Подсказка для имени свойства
        /// </summary>
        [CanBeNull]
        public object Tooltip => Name == Property.Description || string.IsNullOrEmpty(Property.Description)
            ? Name
            : $"{Name}\n{Property.Description}";

        /// <summary>
        /// Значение без преобразования в строку
        /// </summary>
        [CanBeNull]
        public object NotConvertedValue => Property.GetValue(Instance);

        /// <summary>
        /// Значение свойства
        /// </summary>
        [CanBeNull]
        public object Value
        {
            // For a merged descriptor with differing values, the raw value is returned. Otherwise
            // the descriptor's own converter, if any, overrides the type converter, and the value
            // is converted to a string in the current UI culture. For example an int 5 becomes
            // "5". A conversion exception is swallowed and the raw value returned.
            get
            {
                var val = Property.GetValue(Instance);
                if (IsDifferent)
                {
                    return val;
                }
                var converter = TypeDescriptor.GetConverter(Property.PropertyType);
                if (Property.Converter != null)
                {
                    converter = Property.Converter;
                }
                if (converter != null && converter.CanConvertTo(GetDescriptorContext(), typeof(string)))
                {
                    try
                    {
                        val = converter.ConvertTo(GetDescriptorContext(), Thread.CurrentThread.CurrentUICulture, val, typeof(string));
                    }
#pragma warning disable RECS0022 // Предложение перехватить исключения общего типа
                      // ReSharper disable once CatchAllClause
                    catch (Exception)
#pragma warning restore RECS0022 // Предложение перехватить исключения общего типа
                    {
                    }
                }
                return val;
            }
            // The early exit compares with both the raw value and the displayed string. An editor
            // sending "5" back while 5 is stored causes no write, only refresh notifications.
            set
            {
                var oldValue = Property.GetValue(Instance);
                if (value != null)
                {
                    if (value.Equals(oldValue) || value.Equals(Value))
                    {
                        NotifyPropertyChanged(nameof(Value));
                        NotifyPropertyChanged(nameof(ValueString));
                        return;
                    }
                }

                // Properties typed as object, and null for reference types, are set without any
                // conversion.
                var type = Property.PropertyType;
                if (type == typeof(object) || (value == null && type.IsClass))
                {
                    OnBeforeValueOnInstanceChanged();
                    Property.SetValue(Instance, value);
                    OnValueOnInstanceChanged();
                    return;
                }

                var converter = TypeDescriptor.GetConverter(Property.PropertyType);
                if (Property.Converter != null)
                {
                    converter = Property.Converter;
                }
                try
                {
                    object val = value;
                    // A value the converter cannot take from its type is passed on unchanged; null
                    // always goes through ConvertFrom.
                    if (value == null || converter.CanConvertFrom(GetDescriptorContext(), value.GetType()))
                    {
                        val = converter.ConvertFrom(GetDescriptorContext(), Thread.CurrentThread.CurrentUICulture, value);
                    }
                    // Reference equality first, then Equals when both are non-null. Equal values
                    // cause no write and no events.
                    var equals = val == oldValue;
                    if (val != null && oldValue != null)
                        equals = val.Equals(oldValue);
                    if (!equals)
                    {
                        OnBeforeValueOnInstanceChanged();
                        Property.SetValue(Instance, val);
                        OnValueOnInstanceChanged();
                    }
                }
#pragma warning disable RECS0022 // Предложение перехватить исключения общего типа
                // ReSharper disable once EmptyGeneralCatchClause
                catch
#pragma warning restore RECS0022 // Предложение перехватить исключения общего типа
                {
                    if (_failedValue != value || value == null)
                    {
                        _failedValue = value;
                        CwPlatform.ResolveNotNull<IMessageBox>().Show(ControlsUILocalizationDictionary.ВведенноеЗначениеЯвляетсяНедопустимым.GetLocalizedString(), ControlsUILocalizationDictionary.ОшибкаВвода.GetLocalizedString());
                    }
                }
            }
        }

        /// <summary>
        /// Экземпляр класса, содержащего данное свойство
        /// </summary>
        [CanBeNull]
        public object Instance => CustomTypeDescriptor?.GetPropertyOwner(Property);

        /// <summary>
        /// Значение в строковом представлении 
        /// </summary>
        [CanBeNull]
        public string ValueString
        {
            // Null displays as an empty string; writes go through Value with its conversion and
            // checks.
            get => Value != null ? Value.ToString() : string.Empty;
            set => Value = value;
        }

        /// <summary>
        /// Доступно ли данное свойство для редактирования
        /// </summary>
        public bool IsEnabled
        {
            // ReSharper disable once ConvertTypeCheckPatternToNullCheck
            get => !Property.IsReadOnly;
        }

        /// <summary>
        /// Текущее свойство выделено
        /// </summary>
        public bool IsSelected
        {
            // Ignores repeated sets. For descriptors implementing
            // IAllowedShowEmptyPropertyDescriptor, ShowEmpty follows selection, and the row is
            // refreshed unless EditActive is set.
            get => _isSelected;
            set
            {
                if (_isSelected == value)
                {
                    return;
                }
                _isSelected = value;
                NotifyPropertyChanged(nameof(IsSelected));
                var winFormsProp = Property as IAllowedShowEmptyPropertyDescriptor;
                if (winFormsProp != null)
                {
                    winFormsProp.ShowEmpty = IsSelected;
                    if (!EditActive)
                    {
                        OnValueChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Текущее свойство видимо
        /// </summary>
        public bool IsVisible
        {
            // Stored and notified only; the view decides how to use it.
            get => _isVisible;
            set
            {
                _isVisible = value;
                NotifyPropertyChanged(nameof(IsVisible));
            }
        }

        /// <summary>
        /// Есть ли различия в инстансах
        /// </summary>
        public bool IsDifferent
        {
            // ReSharper disable once ConvertTypeCheckPatternToNullCheck
            get => Property is MergePropertyDescriptor proper && proper.IsDifferent;
        }

        /// <summary>
        /// Full refresh: every displayed member, rebuilt children, image and advanced menu.
        /// </summary>
        private void OnValueChanged()
        {
            NotifyPropertyChanged(nameof(Value));
            NotifyPropertyChanged(nameof(ValueString));
            NotifyPropertyChanged(nameof(IsEnabled));
            NotifyPropertyChanged(nameof(Name));
            NotifyPropertyChanged(nameof(Description));
            NotifyPropertyChanged(nameof(IsSelected));
            UpdateChildren();
            UpdateImage();
            LoadAdvancedMenu();
        }

        /// <summary>
        /// Runs after this row or a child wrote a value. InstanceValueChanged reaches the parent
        /// through the weak event manager, so the notice climbs to the root. Children are not
        /// rebuilt here.
        /// </summary>
        private void OnValueOnInstanceChanged()
        {
            NotifyPropertyChanged(nameof(Value));
            NotifyPropertyChanged(nameof(ValueString));
            NotifyPropertyChanged(nameof(IsDifferent));
            InvokeInstanceValueChanged(EventArgs.Empty);
            UpdateImage();
            LoadAdvancedMenu();
        }

        private void OnBeforeValueOnInstanceChanged()
        {
            InvokeBeforeInstanceValueChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Загружает элемент
        /// </summary>
        /// <param name="typeDescriptor"> Тип </param>
        /// <param name="property"> Свойство </param>
        /// <param name="useCacheEditor">
        /// Для создания редактора использовать сохраненный в кеше <see cref="IPropertyDescriptionModel" /> <see cref="PropertyViewModel" />
        /// </param>
        /// <param name="generalAdvancedMenu"> Общее меню действий для всех подсписков</param>
        public void Load([NotNull] ICustomTypeDescriptor typeDescriptor, [NotNull] PropertyDescriptor property, bool useCacheEditor = true, [CanBeNull] AdvancedMenuItemAttribute generalAdvancedMenu = null)
        {
            // Clearing Property first, while the old CustomTypeDescriptor is still set, detaches
            // the value-changed handler from the old owner before the owner changes.
            Property = null;
            CustomTypeDescriptor = typeDescriptor;
            Property = property;
            // The editor is created after Property is assigned, so EditorManager sees the new
            // descriptor.
            Editor = EditorManager.CreateEditor(Property, this, useCacheEditor);
            GeneralAdvancedMenu = generalAdvancedMenu;
            LoadAdvancedMenu();
            var winFormsProp = Property as IAllowedShowEmptyPropertyDescriptor;
            if (winFormsProp != null)
            {
                winFormsProp.ShowEmpty = IsSelected;
            }
            // Populates children, image and menu; LoadAdvancedMenu therefore runs a second time
            // here.
            OnValueChanged();
            NotifyPropertyChanged(nameof(IsEnabled));
            NotifyPropertyChanged(nameof(IsDifferent));
        }

        /// <summary>
        /// Same order as Load: Property goes first so the handler is removed from the right owner.
        /// </summary>
        public void Reset()
        {
            Property = null;
            CustomTypeDescriptor = null;
            Editor = null;
        }

        /// <summary>
        /// Setting this directly, unlike through Load, does not move the value-changed
        /// subscription.
        /// </summary>
        [CanBeNull]
        public ICustomTypeDescriptor CustomTypeDescriptor { get; set; }

        /// <summary>
        /// While set, selection changes do not refresh the row.
        /// </summary>
        public bool EditActive { get; set; }

        /// <summary>
        /// Rebuilds from scratch on every call. Children are created only for a root row or when
        /// the parent is expanded. Because each child's Load calls back into this method,
        /// grandchildren appear only once their own parent is expanded.
        /// </summary>
        private void UpdateChildren()
        {
            Children.Clear();
            if (Parent == null || Parent.IsExpanded)
            {
                var proper = Property.GetValue(Instance) as ICustomTypeDescriptor;
                if (proper != null)
                {
                    foreach (PropertyDescriptor innerProp in proper.GetProperties())
                    {
                        var item = new PropertyViewModel(innerProp, this, proper, EditorManager, PropertyImageProvider){IsVisible = true};
                        // Subscriptions go through weak event managers, so the child's events do
                        // not keep this parent alive.
                        InstanceValueChangedWeakEventManager.AddListener(item, this);
                        BeforeInstanceValueChangedWeakEventManager.AddListener(item, this);
                        Children.Add(item);
                    }
                }
            }
            // ReSharper disable once ExplicitCallerInfoArgument
            NotifyPropertyChanged(nameof(HasChildren));
        }


        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        private void NotifyPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Created on first use and reused afterwards.
        /// </summary>
        public ITypeDescriptorContext GetDescriptorContext()
        {
            // ReSharper disable once AssignNullToNotNullAttribute
            return _descriptorContext ?? (_descriptorContext = new TypeDescriptorContext(this));
        }

        bool _isExpanded;

        /// <summary>
        /// Turns a child's change events into this row's own handling, which raises this row's
        /// events in turn. Other managers return false.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
#nullable enable
            if (managerType == typeof(InstanceValueChangedWeakEventManager))
            {
                OnValueOnInstanceChanged();
                return true;
            }
            if (managerType == typeof(BeforeInstanceValueChangedWeakEventManager))
            {
                OnBeforeValueOnInstanceChanged();
                return true;
            }
#nullable disable
            return false;
        }

        public ImageSource Image
        {
            get => _image;
            private set
            {
                _image = value;
                NotifyPropertyChanged(nameof(Image));
                NotifyPropertyChanged(nameof(HasImage));
            }
        }

        /// <summary>
        /// Without a descriptor image the image is cleared, while ImageToolTip is kept. With a
        /// custom provider, a null result leaves the previous image and tooltip in place.
        /// </summary>
        private void UpdateImage()
        {
            if (Property is not IPropertyDescriptorImageProvider provider || provider.Image == null)
            {
                Image = null;
                return;
            }
            if (PropertyImageProvider != null)
            {
                var info = provider.GetImageForCustomImageProvider(PropertyImageProvider);
                if (info == null)
                {
                    return;
                }
                Image = CwPlatform.ResolveNotNull<IImageSourceCache>().GetImage(info.Image).ToImageSource();
                ImageToolTip = info.ToolTip;
            }
            else
            {
                Image = CwPlatform.ResolveNotNull<IImageSourceCache>().GetImage(provider.Image.Image).ToImageSource();
                ImageToolTip = provider.Image.ToolTip;
            }
        }

        ImageSource _image;

        /// <summary>
        /// Есть ли образ
        /// </summary>
        public bool HasImage
        {
            get => Image != null;
        }

#nullable enable
        /// <summary>
        /// Текст всплывающей подсказки при наведении на изображение
        /// </summary>
        public object? ImageToolTip
        {
            get => _imageToolTip;
            private set
            {
                _imageToolTip = value;
                NotifyPropertyChanged(nameof(ImageToolTip));
            }
        }
#nullable disable

        /// <summary>
        /// Добавлен ли tooltip к образу
        /// </summary>
        public bool ShowImageToolTip
        {
            // True only for a non-empty string tooltip.
            get => ImageToolTip is string str && !string.IsNullOrEmpty(str);
        }


        /// <summary>
        /// Re-raises the row's double click as MouseDoubleClick on the editor, keeping the original
        /// source. Ignored for read-only rows and for editors that are not Controls.
        /// </summary>
        public void InvokeDoubleClick(MouseButtonEventArgs e)
        {
            if (!IsEnabled)
            {
                return;
            }
            if (Editor is not Control editor)
            {
                return;
            }
            var newEvent = new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, e.ChangedButton, e.StylusDevice)
            {
                RoutedEvent = Control.MouseDoubleClickEvent,
                Source = e.OriginalSource
            };
            editor.RaiseEvent(newEvent);
        }

        public static RoutedCommand EditValueCommand { get; } = new RoutedCommand();

        /// <summary>
        /// Minimal context handed to type converters. Only Instance and PropertyDescriptor work;
        /// every other member throws NotSupportedException.
        /// </summary>
        private sealed class TypeDescriptorContext : ITypeDescriptorContext
        {
            private readonly PropertyViewModel _property;

            public TypeDescriptorContext(PropertyViewModel property)
            {
                _property = property;
            }

            #region Implementation of IServiceProvider

            [CanBeNull]
            public object GetService(Type serviceType)
            {
                throw new NotSupportedException();
            }

            #endregion

            #region Implementation of ITypeDescriptorContext

            public IContainer Container
            {
                get { throw new NotSupportedException(); }
            }

            /// <summary>
            /// For ImageSource-typed properties it gives the raw value; otherwise it gives the type
            /// descriptor, not the owning object.
            /// </summary>
            public object Instance
            {
                get
                {
                    if (typeof(ImageSource).IsAssignableFrom(_property.Property.PropertyType))
                    {
                        return _property.NotConvertedValue;
                    }
                    return _property.CustomTypeDescriptor;
                }
            }

            public PropertyDescriptor PropertyDescriptor
            {
                get { return _property.Property; }
            }

            public bool OnComponentChanging()
            {
                throw new NotSupportedException();
            }

            public void OnComponentChanged()
            {
                throw new NotSupportedException();
            }

            #endregion
        }

#nullable disable
        private TypeDescriptorContext _descriptorContext;

        private readonly EventHandler _propertyValueChangedHandler;

        private PropertyDescriptor _property;

        private FrameworkElement _editor;

        /// <summary>
        /// Last rejected value, used to avoid repeating the error message for the same object.
        /// </summary>
        private object _failedValue;

        private bool _isVisible;

        private bool _isSelected;

        [CanBeNull]
        private object _imageToolTip;
    }
}

/*
 * Keeps one color setting per ColorTypes member in Colors.config and shows those settings for
 * editing in a property grid. InitSetting adds a record for each enum name with its title and
 * CwColor.None, and RemoveColor removes one record by name. ColorSettingsControl.SetColorData
 * wraps a list of records in a ColorSettingItemObject, whose item type holds one
 * ColorSettingsItemProperty per record. The grid therefore reads and writes each record's Color
 * directly, and the caller's records change as the user edits. The EnumSettings types repeat this
 * pattern for records with a value of any type T, each record carrying its own editor object.
 */
using System.Windows.Forms;
using Prisarix.CAE.Localization;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Settings
{
    public class ColorSettings : ISettingInitializer
    {
        /// <summary>
        /// The record key is the enum member's name, the same value that
        /// ColorSettingsRecord.SettingName returns.
        /// </summary>
        public void RemoveColor(ColorTypes colorTypes)
        {
            var name = System.Enum.GetName(typeof(ColorTypes), colorTypes);
            SettingsManager.RemoveSettingRecord("Colors.config", name);
        }

        /// <summary>
        /// Each title is placed by matching its EnumManager value's name back into the GetNames
        /// order, so names and texts stay aligned whatever order the manager yields; a name with no
        /// matching value keeps a null text. A value whose name is not in the list gives index -1
        /// and throws IndexOutOfRangeException.
        /// </summary>
        public void InitSetting()
        {
            var names = new System.Collections.Generic.List<string>(System.Enum.GetNames(typeof(ColorTypes)));

            var texts = new string[names.Count];
            foreach (var item in Prisarix.Reflection.EnumManager.GetEnumManager(typeof(ColorTypes)).Values)
            {
                var index = names.IndexOf(System.Enum.GetName(typeof(ColorTypes), item.Value));
                texts[index] = item.Title;
            }

            for (var i = 0; i < names.Count; i++)
            {
                // Every record starts with CwColor.None; stored colors are not read here.
                SettingsManager.AddSettingRecord("Colors.config", new ColorSettingsRecord(names[i], texts[i], CwColor.None));
            }
        }
    }

    /// <summary>
    /// Hosts a PropertyGridControl inside a group box whose caption comes from the localization
    /// dictionary.
    /// </summary>
    internal class ColorSettingsControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private PropertyGridControl _propertyGridControl;

        /// <summary>
        /// Runs after the designer code, which turns the tool strip on, and hides it again.
        /// </summary>
        public ColorSettingsControl()
        {
            InitializeComponent();


            _propertyGridControl.Dock = DockStyle.Fill;
            _propertyGridControl.ShowToolStrip = false;
        }

        /// <summary>
        /// Builds a new item object over the given list on every call and selects it, so the grid
        /// edits those record instances in place.
        /// </summary>
        public void SetColorData(System.Collections.Generic.List<ColorSettingsRecord> colorSetting)
        {
            var item = new ColorSettingItemObject(colorSetting);
            _propertyGridControl.SelectObject(item);
        }

        /// <summary>
        /// Once the control is loaded, gives the first column two thirds of the total grid width
        /// unless that width equals -1 within epsilon; for a width of 600 the first column becomes
        /// 400.
        /// </summary>
        private void ColorSettingsControl_Load(object sender, System.EventArgs e)
        {
            var width = _propertyGridControl.PropertyGrid.TotalGridWidth;

            if (!width.EqualsWithEpsilon(-1))
            {
                _propertyGridControl.PropertyGrid.FirstColumnWidth = width / 3 * 2;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            groupBox1 = new GroupBox();
            _propertyGridControl = new PropertyGridControl();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(_propertyGridControl);
            groupBox1.Dock = DockStyle.Fill;
            groupBox1.Location = new System.Drawing.Point(0, 0);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(744, 490);
            groupBox1.TabIndex = 1;
            groupBox1.TabStop = false;
            groupBox1.Text = CaeProjectLocalizationDictionary.Цвета.GetLocalizedString();
            // 
            // _propertyGridControl
            // 
            _propertyGridControl.Dock = DockStyle.Fill;
            _propertyGridControl.HelpVisible = true;
            _propertyGridControl.IsReadOnly = false;
            _propertyGridControl.Location = new System.Drawing.Point(3, 16);
            _propertyGridControl.Name = "_propertyGridControl";
            _propertyGridControl.SelectedObject = null;
            _propertyGridControl.SelectedObjects = new object[0];
            _propertyGridControl.ShowToolStrip = true;
            _propertyGridControl.Size = new System.Drawing.Size(738, 471);
            _propertyGridControl.TabIndex = 0;
            // 
            // ColorSettingsControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBox1);
            Name = "ColorSettingsControl";
            Size = new System.Drawing.Size(744, 490);
            Load += ColorSettingsControl_Load;
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }

    /// <summary>
    /// One color entry: Name is the enum member name, Text the display title and Color the chosen
    /// value. The parameterless constructor fills in -, - and CwColor.None.
    /// </summary>
    internal class ColorSettingsRecord : ISettingItem
    {
        public ColorSettingsRecord() : this("-", "-", CwColor.None)
        {
        }

        public ColorSettingsRecord(string name, string text, CwColor color)
        {
            Name = name;
            Text = text;
            Color = color;
        }

        [Prisarix.Reflection.ColumnInfo] public string Name { get; set; }

        public string Text { get; set; }

        [Prisarix.Reflection.ColumnInfo] public CwColor Color { get; set; }


        public string SettingName
        {
            get { return Name; }
        }
    }

    /// <summary>
    /// Adapts a list of records to the grid's item model with one property per record, in list
    /// order. There is no backing object, so Object is null and SaveObject, BeginUpdate and
    /// StopUpdate do nothing; the values live in the records themselves.
    /// </summary>
    internal class ColorSettingItemObject : ItemComposite, IItemObject
    {
        private readonly System.Collections.Generic.List<ColorSettingsRecord> _colorSettingsRecords;

        public ColorSettingItemObject(System.Collections.Generic.List<ColorSettingsRecord> colorSettingsRecords)
        {
            _colorSettingsRecords = colorSettingsRecords;
            BuildItemType();
        }

        /// <summary>
        /// Runs only from the constructor, so records added to the list afterwards get no property.
        /// </summary>
        private void BuildItemType()
        {
            ItemType = new ColorSettingsItemType();

            foreach (var record in _colorSettingsRecords)
            {
                ItemType.ItemPropertes.Add(new ColorSettingsItemProperty(record));
            }
        }

        public IItemType ItemType { get; private set; }

        public void SaveObject(object objectToSave)
        {
        }

        public object Object
        {
            get { return null; }
        }

        public void StopUpdate()
        {
        }

        public void BeginUpdate()
        {
        }
    }

    /// <summary>
    /// Type reports ColorSettingsRecord, and each get of TypeConverter returns a new
    /// ExpandableObjectConverter; the setters of Editor and TypeConverter discard their values.
    /// </summary>
    internal class ColorSettingsItemType : ItemType
    {
        public ColorSettingsItemType()
        {
            Name = "ColorSettingsItemType";
        }

        /// <summary>
        /// Per-instance list that ColorSettingItemObject fills with one property per record.
        /// </summary>
        public override System.Collections.Generic.List<IItemProperty> ItemPropertes { get; } = new System.Collections.Generic.List<IItemProperty>();

        public override object Editor
        {
            get { return null; }
            set { }
        }

        public override System.Type Type
        {
            get { return typeof(ColorSettingsRecord); }
        }

        public override System.ComponentModel.TypeConverter TypeConverter
        {
            get { return new System.ComponentModel.ExpandableObjectConverter(); }
            set { }
        }
    }

    /// <summary>
    /// Exposes one record's Color as a grid property. Text and Name are copied from the record at
    /// construction, so later changes to the record's Text or Name do not show.
    /// </summary>
    internal class ColorSettingsItemProperty : ItemComposite, IItemProperty
    {
        private readonly ColorSettingsRecord _colorSettings;
        private readonly EventSet _eventSet = new EventSet();

        public ColorSettingsItemProperty(ColorSettingsRecord colorSettings)
        {
            _colorSettings = colorSettings;
            Text = _colorSettings.Text;
            Name = _colorSettings.Name;
        }

        /// <summary>
        /// Always true here, since IsReadOnly is fixed to false and Visible to true.
        /// </summary>
        public bool ExportToExcel => IsReadOnly == false && Visible;

        public string PropertyName => Name;

        public bool HasResetMenuItem { get; set; }

        public System.Type AdvancedMenuAttribute { get; set; }
        public IItemType ItemType => Parent as IItemType;

        public int PropertyOrder { get; set; }

        public object CreateInstance()
        {
            return null;
        }

        /// <summary>
        /// Each get returns a new ColorEditor; assignments are ignored.
        /// </summary>
        public object Editor
        {
            get { return new Prisarix.Wpf.PropertyGrid.Editors.ColorEditor(); }
            set { }
        }

        public System.Type GetPropertyType()
        {
            return typeof(CwColor);
        }

        /// <summary>
        /// Values flow through GetValue and SetValue on the record instead, so this returns null
        /// whatever obj is, and SetPropertyValue does nothing.
        /// </summary>
        public object GetPropertyValue(object obj)
        {
            return null;
        }

        /// <summary>
        /// Ignores owner and returns the record's current Color.
        /// </summary>
        public object GetValue(IItemObject owner)
        {
            return _colorSettings.Color;
        }

        /// <summary>
        /// Writes into the shared record and then notifies handlers. A value that is not a CwColor
        /// fails the cast before the record changes, so no event is raised.
        /// </summary>
        public void SetValue(IItemObject owner, object value)
        {
            _colorSettings.Color = (CwColor)value;
            OnValueChanged(owner);
        }

        /// <summary>
        /// Passes the handler with its owner to this property's own EventSet; each property keeps
        /// separate handlers.
        /// </summary>
        public void AddValueChangedHandler(object owner, System.EventHandler eventHandler)
        {
            _eventSet.RegisterEventHandler(owner, eventHandler);
        }

        public void RemoveValueChangedHandler(object owner, System.EventHandler eventHandler)
        {
            _eventSet.DeregisterEventHandler(owner, eventHandler);
        }

        /// <summary>
        /// Passes owner, this property and EventArgs.Empty to the EventSet.
        /// </summary>
        private void OnValueChanged(object owner)
        {
            _eventSet.RaiseEvent(owner, this, System.EventArgs.Empty);
        }

        
        

        public System.Type PropertyType
        {
            get { return typeof(CwColor); }
        }

        public void SetPropertyValue(object obj, object value)
        {
        }

        /// <summary>
        /// Returns the TypeDescriptor converter for CwColor; the setter discards its value.
        /// </summary>
        public System.ComponentModel.TypeConverter TypeConverter
        {
            get { return System.ComponentModel.TypeDescriptor.GetConverter(typeof(CwColor)); }
            set { }
        }

        /// <summary>
        /// No attributes are exposed, so attribute lookups get empty arrays or null.
        /// </summary>
        public T[] GetCustomAttributes<T>(bool inherit) where T : System.Attribute
        {
            return new T[0];
        }

        public object[] GetCustomAttributes(bool inherit)
        {
            return new object[0];
        }

        public T GetCustomAttribute<T>(bool inherit) where T : System.Attribute
        {
            return null;
        }

        /// <summary>
        /// These flags are fixed: the getters return constants and the setters discard values.
        /// DynamicReadOnly, DynamicReadOnlyProp and EditorType are ordinary stored properties.
        /// </summary>
        public bool IsReadOnly { get { return false; } set {} }
        public bool Visible { get { return true; } set { } }
        public bool DynamicPropertyText { get { return false; } set { } }
        public bool DynamicDescription { get { return false; } set { } }
        public bool DynamicPropertyCategory { get { return false; } set { } }
        public string DynamicCategoryProp { get { return string.Empty; } set { } }
        public bool DynamicReadOnly { get; set; }
        public string DynamicReadOnlyProp { get; set; }
        public bool IsEditableInGroup { get { return true; } set { } }
        public System.Type EditorType { get; set; }
        public IPropertyImageProvider PropertyImageProvider { get { return null; } }
    }

    /// <summary>
    /// Same adapter as ColorSettingItemObject, but for EnumSettingsRecord lists. Properties are
    /// built once in the constructor, and edits go straight into the passed records.
    /// </summary>
    internal class EnumSettingItemObject<T> : ItemComposite, IItemObject
    {
        private readonly System.Collections.Generic.List<EnumSettingsRecord<T>> _settingsRecords;

        public EnumSettingItemObject(System.Collections.Generic.List<EnumSettingsRecord<T>> settingsRecords)
        {
            _settingsRecords = settingsRecords;
            BuildItemType();
        }

        private void BuildItemType()
        {
            ItemType = new EnumSettingsItemType<T>();

            foreach (var record in _settingsRecords)
            {
                ItemType.ItemPropertes.Add(new EnumSettingsItemProperty<T>(record));
            }
        }

        public IItemType ItemType { get; private set; }

        public void SaveObject(object objectToSave)
        {
        }

        public object Object
        {
            get { return null; }
        }

        public void StopUpdate()
        {
        }

        public void BeginUpdate()
        {
        }
    }

    /// <summary>
    /// Works like ColorSettingsItemProperty, but for a value of type T and with the editor taken
    /// from the record.
    /// </summary>
    internal sealed class EnumSettingsItemProperty<T> : ItemComposite, IItemProperty
    {
        private readonly EnumSettingsRecord<T> _settings;
        private readonly EventSet _eventSet = new EventSet();

        public EnumSettingsItemProperty(EnumSettingsRecord<T> settings)
        {
            _settings = settings;
            Text = _settings.Text;
            Name = _settings.Name;
        }

        public bool ExportToExcel => IsReadOnly == false && Visible;

        public IPropertyImageProvider PropertyImageProvider
        {
            get { return null; }
        }

        public object CreateInstance()
        {
            return null;
        }

        public bool HasResetMenuItem { get; set; }

        public System.Type AdvancedMenuAttribute { get; set; }
        public IItemType ItemType => Parent as IItemType;

        public int PropertyOrder { get; set; }

        /// <summary>
        /// Returns the editor object stored on the record, the same instance on every get;
        /// assignments are ignored.
        /// </summary>
        public object Editor
        {
            get { return _settings.Editor; }
            set { }
        }

        public System.Type GetPropertyType()
        {
            return typeof(T);
        }

        public object GetPropertyValue(object obj)
        {
            return null;
        }

        public object GetValue(IItemObject owner)
        {
            return _settings.Value;
        }

        /// <summary>
        /// The cast requires value to be a T, and a boxed value type must unbox to exactly T. If
        /// the cast fails, the record keeps its value and no event is raised.
        /// </summary>
        public void SetValue(IItemObject owner, object value)
        {
            _settings.Value = (T)value;
            OnValueChanged(owner);
        }

        public void AddValueChangedHandler(object owner, System.EventHandler eventHandler)
        {
            _eventSet.RegisterEventHandler(owner, eventHandler);
        }

        public void RemoveValueChangedHandler(object owner, System.EventHandler eventHandler)
        {
            _eventSet.DeregisterEventHandler(owner, eventHandler);
        }

        private void OnValueChanged(object owner)
        {
            _eventSet.RaiseEvent(owner, this, System.EventArgs.Empty);
        }

        

        public System.Type PropertyType
        {
            get { return typeof(T); }
        }

        public void SetPropertyValue(object obj, object value)
        {
        }

        /// <summary>
        /// Returns the TypeDescriptor converter for T; the setter discards its value.
        /// </summary>
        public System.ComponentModel.TypeConverter TypeConverter
        {
            get { return System.ComponentModel.TypeDescriptor.GetConverter(typeof(T)); }
            set { }
        }

        public TAttr[] GetCustomAttributes<TAttr>(bool inherit) where TAttr : System.Attribute
        {
            return System.Array.Empty<TAttr>();
        }

        public object[] GetCustomAttributes(bool inherit)
        {
            return new object[0];
        }

        public T1 GetCustomAttribute<T1>(bool inherit) where T1 : System.Attribute
        {
            return null;
        }
        public bool IsReadOnly { get { return false; } set { } }
        public bool Visible { get { return true; } set { } }
        public bool DynamicPropertyText { get { return false; } set { } }
        public bool DynamicDescription { get { return false; } set { } }
        public bool DynamicPropertyCategory { get { return false; } set { } }
        public string DynamicCategoryProp { get { return string.Empty; } set { } }
        public bool DynamicReadOnly { get; set; }
        public string DynamicReadOnlyProp { get; set; }
        public bool IsEditableInGroup { get { return true; } set { } }
        public System.Type EditorType { get; set; }
        public string PropertyName => Name;
    }

    /// <summary>
    /// Name is built from T; for T of int it becomes Int32SettingsItemType.
    /// </summary>
    internal sealed class EnumSettingsItemType<T> : ItemType
    {
        public EnumSettingsItemType()
        {
            Name = typeof(T).Name + "SettingsItemType";
        }

        public override System.Collections.Generic.List<IItemProperty> ItemPropertes { get; } = new System.Collections.Generic.List<IItemProperty>();

        public override object Editor
        {
            get { return null; }
            set { }
        }

        public override System.Type Type
        {
            get { return typeof(EnumSettingsRecord<T>); }
        }

        public override System.ComponentModel.TypeConverter TypeConverter
        {
            get { return new System.ComponentModel.ExpandableObjectConverter(); }
            set { }
        }
    }

    /// <summary>
    /// Setting entry whose Value has type T. The parameterless constructor gives a name and text of
    /// -, default(T) and a null editor.
    /// </summary>
    public class EnumSettingsRecord<T>
    {
        public EnumSettingsRecord() : this(null)
        {
        }

        public EnumSettingsRecord(object editor) : this("-", "-", default(T), editor)
        {
        }

        public EnumSettingsRecord(string name, string text, T value, object editor)
        {
            Editor = editor;
            Name = name;
            Text = text;
            Value = value;
        }

        [Prisarix.Reflection.ColumnInfo] public string Name { get; set; }

        public string Text { get; set; }

        [Prisarix.Reflection.ColumnInfo]
        public T Value { get; set; }

        /// <summary>
        /// Set only through the constructors.
        /// </summary>
        public object Editor { get; private set; }
    }
}

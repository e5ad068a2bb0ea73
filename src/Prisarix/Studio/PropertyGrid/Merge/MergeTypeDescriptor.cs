using System;
using System.Reflection;

using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.PropertyGrid.Merge;

using System.ComponentModel;


namespace Prisarix.Studio.PropertyGrid.Merge;

using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Type = System.Type;

#region #using directives




#endregion #using directives
        
        /// <summary>
        /// Объединение дескрипторов
        /// </summary>
public class MergeTypeDescriptor : ICustomTypeDescriptor
{
    #region Поля
    #region #region _properties
    private PropertyDescriptorCollection? _properties;

    #endregion #region _properties

    #region #region _docNode
    private readonly List<ICustomTypeDescriptor> _descriptors;

    #endregion #region _docNode

    #endregion Поля

    ~MergeTypeDescriptor()
    {
        _properties?.Clear();
        _descriptors?.Clear();
    }
    
    /// <summary>
    /// Skips objects that report IsAlive false, so every member below that goes through
    /// FirstDescriptor sees only live objects.
    /// </summary>
    public IEnumerable<ICustomTypeDescriptor> GetDescriptors()
    {
        return _descriptors.Where(d =>
        {
            if (d is BrineRiaAliveObject aliveObject)
            {
                return aliveObject.IsAlive;
            }

            return true;
        });
    }

    #region Конструкторы

    #region #region MergeTypeDescriptor()

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="objects">Коллекция объектов.</param>
    /// <param name="isReadonly">Cвойства только для чтения.</param> 
    public MergeTypeDescriptor(IEnumerable<object?> objects, bool isReadonly)
    {
        _descriptors = new List<ICustomTypeDescriptor>();
        IsReadOnly = isReadonly;
        ReloadImps(objects);
    }

    #endregion #region MergeTypeDescriptor()

    /// <summary>
    /// Replaces the whole set; objects that are not already ICustomTypeDescriptor are wrapped with
    /// the current IsReadOnly, so IsReadOnly must be set before this runs.
    /// </summary>
    public void ReloadImps(IEnumerable<object?> imps)
    {
        _descriptors.Clear();

        foreach (var obj in imps)
        {
            var desc = obj as ICustomTypeDescriptor ?? new ObjectTypeDescriptor(obj, IsReadOnly);

            AddDescriptor(desc);
        }
    }

    private void AddDescriptor(ICustomTypeDescriptor desc)
    {
        _descriptors.Add(desc);
    }

    #endregion Конструкторы

    #region Свойства

    #region #region IsReadOnly [bool]
        protected bool IsReadOnly { get; set; }
    #endregion #region IsReadOnly [bool]

    #region #region FirstDescriptor

    /// <summary>
    /// Null when no live object remains; the members that forward to it then throw
    /// NullReferenceException.
    /// </summary>
    private ICustomTypeDescriptor? FirstDescriptor => GetDescriptors().FirstOrDefault();

    #endregion #region FirstDescriptor

    #endregion Свойства

    #region Методы

    #region #region GetAttributes()

    /// <summary>
    /// Метод, возвращающий атрибуты компонента.
    /// </summary>
    /// <returns>Collection of type AttributeCollection.</returns>

    public AttributeCollection GetAttributes()
    {
        return FirstDescriptor.GetAttributes();
    }

    #endregion #region GetAttributes()

    #region #region GetClassName()

    /// <summary>
    /// Возвращает имя класса описания компонента.
    /// </summary>
    /// <returns>Объект класса string.</returns>
    public string GetClassName()
    {
        return FirstDescriptor.GetClassName();
    }

    #endregion #region GetClassName()

    #region #region GetComponentName()

    /// <summary>
    /// Возвращает имя компонента.
    /// </summary>
    /// <returns>Объект класса string.</returns>
    public string GetComponentName()
    {
        return FirstDescriptor.GetComponentName();
    }

    #endregion #region GetComponentName()

    #region #region GetConverter()

    /// <summary>
    /// Возвращает объект TypeConverter, используемый для преобразований типа этого компонента.
    /// </summary>
    /// <returns>Объект TypeConverter.</returns>

    public TypeConverter GetConverter()
    {
        return FirstDescriptor.GetConverter();
    }

    #endregion #region GetConverter()

    #region #region GetDefaultEvent()

    /// <summary>
    /// Возвращает событие по умолчанию для класса.
    /// </summary>
    /// <returns>Объект EventDescriptor.</returns>
    public EventDescriptor GetDefaultEvent()
    {
        return FirstDescriptor.GetDefaultEvent();
    }

    #endregion #region GetDefaultEvent()

    #region #region GetDefaultProperty()

    /// <summary>
    /// Возвращает свойство по умолчанию для класса.
    /// </summary>
    /// <returns>Объект PropertyDescriptor.</returns>

    public PropertyDescriptor GetDefaultProperty()
    {
        return FirstDescriptor.GetDefaultProperty();
    }

    #endregion #region GetDefaultProperty()

    #region #region GetEditor()

    /// <summary>
    /// Возвращает редактор с заданным базовым типом, назначенный этому свойству.
    /// </summary>
    /// <param name="editorBaseType">Тип редактора.</param>
    /// <returns>Объект.</returns>

    public object GetEditor(Type editorBaseType)
    {
        return FirstDescriptor.GetEditor(editorBaseType);
    }

    #endregion #region GetEditor()

    #region #region GetEvents()

    /// <summary>
    /// Возвращает обработчики событий, указанные без каких-либо атрибутов, для этого компонента.
    /// </summary>
    /// <returns>Объект класса EventDescriptorCollection.</returns>

    public EventDescriptorCollection GetEvents()
    {
        return FirstDescriptor.GetEvents();
    }

    /// <summary>
    /// Возвращает события, входящие в класс компонента, используя указанные атрибуты в качестве фильтра.
    /// </summary>
    /// <param name="attributes">An array of type Attribute that you can use as a filter.</param>
    /// <returns>Collection of type EventDescriptorCollection.</returns>

    public EventDescriptorCollection GetEvents(Attribute[] attributes)
    {
        return FirstDescriptor.GetEvents(attributes);
    }

    #endregion #region GetEvents()

    #region #region GetProperties()

    /// <summary>
    /// Возвращает свойства, указанные без каких-либо атрибутов, для этого компонента.
    /// </summary>
    /// <returns>Collection of type PropertyDescriptorCollection.</returns>
    
    public PropertyDescriptorCollection GetProperties()
    {
        // Returns the result of the last FillProperties, or an empty collection if it has not run
        // yet.
        return _properties ??= new PropertyDescriptorCollection(null);
    }

    /// <summary>
    /// Rebuilds the merged property list from scratch. Only names present on every live object
    /// survive, in the order of the first object's properties. On cancellation the list may be left
    /// partly filled.
    /// </summary>
    public void FillProperties(CancellationToken token)
    {
        _properties = new PropertyDescriptorCollection(null);

        var propDescs = new List<string>();
        if (GetDescriptors().FirstOrDefault() is not null)
        {
            propDescs.AddRange(FirstDescriptor.GetProperties().Cast<PropertyDescriptor>().Select(property => property.Name));
        }
        
        var descriptorsDict = new Dictionary<string, Dictionary<ICustomTypeDescriptor, PropertyDescriptor>>();

        // Counts distinct runtime types among the wrapped objects; more than one type turns on the
        // INotEditableForGroup filter below.
        var typesCount = GetDescriptors().OfType<ObjectTypeDescriptor>().Select(d => d.Object.GetType()).Distinct().Count();

        propDescs = LoadPropDescs(typesCount, descriptorsDict, propDescs, token);

        foreach (var propDescName in propDescs)
        {
            if (token.IsCancellationRequested)
            {
                return;
            }

            _properties.Add(new MergePropertyDescriptor(descriptorsDict[propDescName], propDescName, IsReadOnly));
        }
        
    }

    /// <summary>
    /// For each descriptor, the candidate name list is narrowed to names that descriptor also
    /// exposes. For example, A,B,C on the first object and B,C,D on the second leave B,C.
    /// Per-object descriptors are recorded for every name, even ones later dropped.
    /// </summary>
    private List<string> LoadPropDescs(int typesCount,
        Dictionary<string, Dictionary<ICustomTypeDescriptor, PropertyDescriptor>> descriptorsDict,
        List<string> propDescs, CancellationToken token)
    {
        foreach (var descriptor in GetDescriptors())
        {
            if (token.IsCancellationRequested)
            {
                break;
            }
            
            var properties = descriptor.GetProperties();

            var currentDescs = new List<string>();
            foreach (PropertyDescriptor property in properties)
            {
                if (token.IsCancellationRequested)
                {
                    break;
                }

                // Skips properties that cannot be edited in a group, and properties whose editor
                // type opts out of group editing when the selection mixes types.
                if ((property is CustomPropertyDescriptor customProperty)
                    && (!customProperty.IsEditableInGroup
                        || ((typesCount > 1) && customProperty.ItemProperty!.EditorType is not null && typeof(INotEditableForGroup).IsAssignableFrom(customProperty.ItemProperty.EditorType))))
                {
                    continue;
                }

                if (!descriptorsDict.TryGetValue(property.Name, out var descriptors))
                {
                    descriptors = new Dictionary<ICustomTypeDescriptor, PropertyDescriptor>();

                    descriptorsDict.Add(property.Name, descriptors);
                }

                // Keeps only the first descriptor per object when one object reports a name twice.
                if (!descriptors.ContainsKey(descriptor))
                {
                    descriptors.Add(descriptor, property);
                }

                if (propDescs.Contains(property.Name))
                {
                    currentDescs.Add(property.Name);
                }
            }

            propDescs = currentDescs;
        }

        return propDescs;
    }

    #endregion #region GetProperties()

    #region #region GetProperties()

    /// <summary>
    /// Возвращает свойства для этого компонента; атрибуты не учитываются.
    /// </summary>
    /// <param name="attributes">Атрибуты фильтра.</param>
    /// <returns>Collection of type PropertyDescriptorCollection.</returns>

    public PropertyDescriptorCollection GetProperties(
        Attribute[] attributes)
    {
        return GetProperties();
    }

    #endregion #region GetProperties()

    #region #region GetPropertyOwner()

    /// <summary>
    /// Возвращает объект, содержащий данное свойство.
    /// </summary>
    /// <param name="pd">Объект PropertyDescriptor.</param>
    /// <returns>Объект.</returns>

    public object GetPropertyOwner(PropertyDescriptor pd)
    {
        // Returns the list of live descriptors instead of a single owner.
        return GetDescriptors().ToList();
    }

    #endregion #region GetPropertyOwner()

    #endregion Методы
}

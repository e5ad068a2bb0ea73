/*
 * Turns attribute markup on assemblies, types, properties and static fields into the data model.
 * Build only registers handlers on the reflector; the real work happens later, when the reflector
 * raises its events. During a pass, each per-item handler creates a reflection-backed assembly,
 * type or field object from its attribute and hands it back through e.Item. Include attributes are
 * only buffered while the pass runs. When ReflectionFinished fires, the included types are copied,
 * relation types are resolved per assembly, and filters, main fields and hidden counterpart fields
 * are completed across all types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

using Prisarix.Platform.Localization;
using Prisarix.Data.Localization;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;

namespace Prisarix.Data
{
    /// <summary>
    /// Класс создает в DataModel все макеты объектов из декларативного описания.
    /// </summary>
    public sealed class DataModelBuilder
    {
        #region Поля
        /// <summary>
        /// Target model: it receives data assemblies, DB converters and old-name converters, and
        /// its assemblies and types are edited when reflection finishes.
        /// </summary>
        private readonly IDataModel _dataModel;
        private readonly IReflector _reflector;
        /// <summary>
        /// If this list is non-empty when reflection finishes, the finish handler throws one
        /// exception that names each listed type by its assembly-qualified name.
        /// </summary>
        private readonly List<Type> _dbKitsWithoutAttribute = new List<Type>();
        /// <summary>
        /// Include-attribute events buffered between ReflectionStarted and ReflectionFinished.
        /// ProcessIncludeAssemblies consumes and clears them once every data assembly has been
        /// added.
        /// </summary>
        private readonly List<ReflectionEventArgs<Assembly>> _includeAttrs = new List<ReflectionEventArgs<Assembly>>();
        #endregion


        #region Конструктор
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="DataModelBuilder"/> .
        /// </summary>
        /// <param name="reflector">Рефлектор.</param>
        /// <param name="dataModel">Модель данных.</param>
    	public DataModelBuilder(IReflector reflector, IDataModel dataModel)
        {
            _reflector = reflector;
            _dataModel = dataModel;
        }
        #endregion



        #region Методы
        /// <summary>
        /// Строит модель.
        /// </summary>
        public void Build()
        {
            // No reflection runs here. Each call adds another set of reflections and event
            // subscriptions, so the handlers would run once per call.
            Initialize();
        }

        /// <summary>
        /// Инициализирует этот экземпляр.
        /// </summary>
        private void Initialize()
        {
            // Subscribed first so the include buffer is emptied at the start of each pass.
            _reflector.ReflectionStarted += ReflectorReflectionStarted;

            // Assemblies carrying DataAssemblyAttribute become ReflectionDataAssembly entries in
            // the model.
            IAssemblyReflection assemblyEvents = _reflector.AddAssemblyReflection();
            assemblyEvents.AttributeType = typeof(DataAssemblyAttribute);
            assemblyEvents.ReflectAction += AssemblyReflectionReflectAction;

            // A separate assembly reflection only records include attributes. Their lookups in
            // _dataModel.DataAssemblies are deferred until finish, so they see every assembly
            // added during the pass, whatever order assemblies are visited in.
            IAssemblyReflection include = _reflector.AddAssemblyReflection();
            include.AttributeType = typeof(DataAssembliesIncludeAttribute);
            include.ReflectAction += IncludeAssemblyReflectionReflectAction;

            // The type reflection is added to the data-assembly reflection rather than to the
            // reflector itself.
            ITypeReflection dataTypeEvents = assemblyEvents.AddTypeReflection();
            dataTypeEvents.AttributeType = typeof(DataTypeAttribute);
            dataTypeEvents.ReflectAction += DataTypeReflectionReflectAction;
            // Property and field reflections are attached under the type reflection.
            SubscribeDataTypeEvents(dataTypeEvents);

            // The finish handler does all cross-type work, which needs every type and field of the
            // pass to exist.
            _reflector.ReflectionFinished += ReflectorReflectionFinished;
        }

        /// <summary>
        /// Обрабатывает событие начала процесса рефлексии.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Аргументы.</param>
        private void ReflectorReflectionStarted(object sender, EventArgs e)
        {
            // Drops events left over from an earlier pass so they are not processed twice.
            _includeAttrs.Clear();
        }

        /// <summary>
        /// Подписывается на события, сгенерированные аннотированными атрибутами, указанными для данного типа.
        /// </summary>
        /// <param name="typeReflection">Отражение типа.</param>
        private void SubscribeDataTypeEvents(ITypeReflection typeReflection)
        {
            // Registers one property reflection per field attribute: primitive, parent, child and
            // list. Each one builds its own kind of field object.
            IPropertyReflection dataFieldCommon = typeReflection.AddPropertyReflection();
            dataFieldCommon.AttributeType = typeof(DataFieldPrimitiveAttribute);
            dataFieldCommon.ReflectAction += DataFieldPrimitiveReflectionReflectAction;

            IPropertyReflection dataFieldParent = typeReflection.AddPropertyReflection();
            dataFieldParent.AttributeType = typeof(DataFieldParentAttribute);
            dataFieldParent.ReflectAction += DataFieldParentReflectionReflectAction;

            IPropertyReflection dataFieldChild = typeReflection.AddPropertyReflection();
            dataFieldChild.AttributeType = typeof(DataFieldChildAttribute);
            dataFieldChild.ReflectAction += DataFieldChildReflectionReflectAction;

            IPropertyReflection dataFieldList = typeReflection.AddPropertyReflection();
            dataFieldList.AttributeType = typeof(DataFieldListAttribute);
            dataFieldList.ReflectAction += DataFieldListReflectionReflectAction;

            // This reflection sets no AttributeType. It is bound to public static fields, and the
            // handler itself filters them by the FN_ prefix.
            IFieldReflection dataFields = typeReflection.AddFieldReflection();
            dataFields.Binding = BindingFlags.Static | BindingFlags.Public;
            dataFields.ReflectAction += FieldReflectionReflectAction;
        }

        /// <summary>
        /// Обрабатывает событие подсвета атрибутом рефлексивного типа для читающейся сборки.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Аргументы.</param>
        private void IncludeAssemblyReflectionReflectAction(object sender, ReflectionEventArgs<Assembly> e)
        {
            // Stored as-is. The attribute and the Assembly are read back in
            // ProcessIncludeAssemblies.
            _includeAttrs.Add(e);
        }

        /// <summary>
        /// Обрабатывает событие подсвецтв атрибутом рефлексивного поля для читающейся сборки.
        /// Устанавливает значения полей с префиксом FN_ (принимают имя соответствующего поля данных).
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Аргументы.</param>
        private static void FieldReflectionReflectAction(object sender, ReflectionEventArgs<FieldInfo> e)
        {
            // Fills public static FN_X fields with the data-field name of property X. For example,
            // FN_Title next to a property Title marked with a primitive attribute named "Caption"
            // receives "Caption". Without a name, it receives "Title".
            if (e.ReflectionInfo.Name.StartsWith("FN_"))
            {
                // Strips the three-character "FN_" prefix to get the property name.
                string propName = e.ReflectionInfo.Name.Substring(3);
                // The property is looked up on ReflectedType, the type the field was obtained
                // through.
                PropertyInfo propInfo = e.ReflectionInfo.ReflectedType.GetProperty(propName);

                if (propInfo != null)
                {
                    string name = string.Empty;

                    DataFieldPrimitiveAttribute[] dataFieldCommon = propInfo.GetCustomAttributes(typeof(DataFieldPrimitiveAttribute), true) as DataFieldPrimitiveAttribute[];
                    if (dataFieldCommon.Length > 0)
                    {
                        name = dataFieldCommon[0].Name;
                    }

                    DataFieldParentAttribute[] dataFieldParent = propInfo.GetCustomAttributes(typeof(DataFieldParentAttribute), true) as DataFieldParentAttribute[];
                    // The parent attribute is checked after the primitive one, so its Name wins
                    // when a property carries both.
                    if (dataFieldParent.Length > 0)
                    {
                        name = dataFieldParent[0].Name;
                    }

                    // Falls back to the property's own name when neither attribute supplies a
                    // non-empty name.
                    if (string.IsNullOrEmpty(name))
                    {
                        name = propInfo.Name;
                    }

                    // The field is static, so the target object is null.
                    e.ReflectionInfo.SetValue(null, name);
                }
                else
                {
                    // If no matching property exists, the user is shown a localized message with
                    // the property name, and the field keeps its value.
                    CwPlatform.ResolveNotNull<IMessageBox>().Show(string.Format(DataBaseLocalizationDictionary.Свойство_0_Отсутствует_.GetLocalizedString(), propName));
                }
            }
        }

        /// <summary>
        /// Обрабатывает включенные (используемые) сборки.
        /// </summary>
        private void ProcessIncludeAssemblies()
        {
            // For each buffered include, copies the data types of the assemblies that contain the
            // listed types into the including assembly. For example, if A includes a type from B,
            // B holds Foo and Bar, and A already has Foo, then only a copy of Bar is added to A.
            foreach (ReflectionEventArgs<Assembly> asm in _includeAttrs)
            {
                DataAssembliesIncludeAttribute inclusion = asm.Attribute as DataAssembliesIncludeAttribute;

                if (inclusion != null)
                {
                    // The result is checked for null below, so a missing assembly makes the
                    // include a no-op.
                    IDataAssembly assembly = _dataModel.DataAssemblies[asm.ReflectionInfo];

                    foreach (Type type in inclusion.TypesForAssembly)
                    {
                        IDataAssembly includeAssembly = _dataModel.DataAssemblies[type.Assembly];

                        // Копируем типы данных
                        if (includeAssembly != null && assembly != null)
                        {
                            foreach (IDataType dataType in includeAssembly.DataTypes)
                            {
                                // Deduplication is by type name, so the assembly's own types, and
                                // types copied by earlier includes, take precedence.
                                if (assembly.DataTypes[dataType.Name] == null)
                                {
                                    // A copy is added, so the later per-assembly relation
                                    // resolution and the virtual-field creation work on A's own
                                    // instance.
                                    assembly.DataTypes.Add(dataType.Copy() as IDataType);
                                }
                            }
                        }
                    }
                }
            }

            // Cleared so a later finish cannot reapply the same includes.
            _includeAttrs.Clear();
        }

        /// <summary>
        /// Обрабатывает событие окончания процесса рефлексии.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Аргументы.</param>
        private void ReflectorReflectionFinished(object sender, EventArgs e)
        {
            // Runs first, so copied types take part in the relation resolution and relation checks
            // below.
            ProcessIncludeAssemblies();

            foreach (IDataAssembly assembly in _dataModel.DataAssemblies)
            {
                #region Обработка типов данных, дочерних и списковых полей                
                foreach (IDataType dataType in assembly.DataTypes)
                {
                    // Leaves at most one Main primitive field per type before anything else reads
                    // it.
                    CheckMainDataField(dataType);

                    foreach (IDataField field in dataType.DataFields)
                    {
                        // Each old-name attribute on a field registers a converter in the model.
                        // This requires _dataModel to be the concrete DataModel class, because of
                        // the cast below.
                        DataOldFieldNameAttributeBase[] oldNameAtts = field.GetCustomAttributes<DataOldFieldNameAttributeBase>(true);
                        for (int iAtt = 0; iAtt < oldNameAtts.Length; iAtt++)
                        {
                            ((Prisarix.Data.DataModel.DataModel)_dataModel).AddOldFieldConverter(oldNameAtts[iAtt].GetType(), field, oldNameAtts[iAtt]);
                        }
                    }

                    // OfType skips parent fields that are not reflection-backed. RelationType is
                    // resolved within this assembly only, and filters are built right after it is
                    // set.
                    foreach (ReflectionDataFieldParent dataField in dataType.DataFieldsParent.OfType<ReflectionDataFieldParent>())
                    {
                        // Gives null when FieldType is not a reflection data type of this
                        // assembly.
                        dataField.RelationType = GetType(dataField.FieldType, assembly);
                        BuildFilterProperties(dataType.Type, dataField);
                    }

                    // Child fields resolve their RelationType from FieldType, which is the
                    // attribute's type or the List<T> element type.
                    foreach (ReflectionDataFieldChild dataField in dataType.DataFieldsChildren.OfType<ReflectionDataFieldChild>())
                    {
                        dataField.RelationType = GetType(dataField.FieldType, assembly);
                    }

                    // List fields resolve their RelationType the same way as child fields.
                    foreach (ReflectionDataFieldList dataField in dataType.DataFieldsList.OfType<ReflectionDataFieldList>())
                    {
                        dataField.RelationType = GetType(dataField.FieldType, assembly);
                    }
                }

                // The relation checks run only after every type in the assembly has its relations
                // set, because they dereference RelationType on each field.
                CheckParentChildRelation(assembly);
                CheckListRelation(assembly);

                #endregion
            }

            // Collects every offending type into one message instead of failing on the first.
            if (_dbKitsWithoutAttribute.Count > 0)
            {
                StringBuilder str = new StringBuilder();
                str.AppendLine(DataBaseLocalizationDictionary.УСледующихНаследниковКласса_DbKitItem_ОтсутствуетАттрибут_ItemSerializableAttribute__.GetLocalizedString());
                foreach (Type typeWithoutAttribute in _dbKitsWithoutAttribute)
                {
                    str.AppendLine(typeWithoutAttribute.AssemblyQualifiedName);
                }

                throw new Exception(str.ToString());
            }
        }

        /// <summary>
        /// Строит рекурсивно связанные поля-фильтры для родительского поля.
        /// </summary>
        /// <param name="type">Тип отца.</param>
        /// <param name="dataParentField">Родительское поле.</param>
        private void BuildFilterProperties(Type type, ReflectionDataFieldParent dataParentField)
        {
            // Only parent fields marked AllowFilter pass filters through.
            if (!dataParentField.AllowFilter)
            {
                return;
            }

            // Recurses into the related type's parent fields first. That fills the related type's
            // filter cache with filters proxied from further up, so they are included when they
            // are copied here.
            foreach (ReflectionDataFieldParent parentField in dataParentField.RelationType.DataFieldsParent.Cast<ReflectionDataFieldParent>())
            {
                BuildFilterProperties(dataParentField.RelationType.Type, parentField);
            }

            // Example: Order.Customer and Customer.Region are both AllowFilter, and Region has a
            // filterable Name. The recursion adds Name to Customer, wrapped in Region. This loop
            // then adds Customer's filters, including that wrapped one, to Order, wrapped in
            // Customer.
            foreach (DataFieldFilter dataProperty in DataFieldFilterCache.GetFilterProps(dataParentField.RelationType.Type))
            {
                // Wraps the related type's filter so that it is reached through this parent field.
                DataFieldParentFilter prop1 = new DataFieldParentFilter(dataParentField, dataProperty);
                DataFieldFilterCache.AddFilterProp(type, prop1);
            }
        }

        /// <summary>
        /// Проверяет связи между родительскими и дочерними полями.
        /// Создает виртуальные поля, если они отсутствуют.
        /// </summary>
        /// <param name="assembly"></param>
        private void CheckParentChildRelation(IDataAssembly assembly)
        {
            // Makes the parent and child relations symmetric within the assembly by adding hidden
            // virtual fields where a counterpart is missing.
            foreach (IDataType dataType in assembly.DataTypes)
            {
                // Перебираем все дочерние поля
                foreach (ReflectionDataFieldChild dataField in dataType.DataFieldsChildren.Cast<ReflectionDataFieldChild>())
                {
                    // Здесь проверем наличие этих полей в родительских классах и добавляем в них, если их нет
                    if (dataField.RelationType.DataFieldsParent[dataField.RelationField] == null)
                    {
                        // The related type gets a hidden parent field named by RelationField,
                        // pointing back to the type that owns this child field. When the related
                        // type's children are visited later, this field satisfies the check above.
                        CreateParentField(dataField.RelationType, dataField.RelationField, dataField.DataType);
                    }
                }

                // Ищем у каждого родительского поля соответствующее дочернее поле в связанном типе, если отсутствует - добавляем его
                foreach (IDataFieldParent dataFieldParent in dataType.DataFieldsParent)
                {
                    // Stays false when the search throws. The error is logged with the type and
                    // field names, and a virtual child is then added anyway.
                    bool found = false;

                    try
                    {
                        foreach (ReflectionDataFieldChild dataFieldChild in dataFieldParent.RelationType.DataFieldsChildren.Cast<ReflectionDataFieldChild>())
                        {
                            // A match must both name this parent field and point back to this
                            // exact type.
                            if (dataFieldChild.RelationField == dataFieldParent.Name && dataFieldChild.RelationType == dataType)
                            {
                                found = true;
                                break;
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine("dataType.Name: " + dataType.Name);
                        sb.AppendLine("dataFieldParent.Name: " + dataFieldParent.Name);

                        ExceptionLogger.Log(exception, sb.ToString());
                    }

                    if (!found)
                    {
                        // Example: Order has a parent field Customer, and Customer has no matching
                        // child. Customer then gets a hidden child "CustomerChildren" with
                        // RelationType Order and RelationField "Customer".
                        ReflectionDataFieldChild javaField = new ReflectionDataFieldChild();
                        javaField.IsVirtualChildren = true;
                        javaField.Name = dataFieldParent.Name + "Children";
                        javaField.Text = dataFieldParent.Name + "Children";

                        dataFieldParent.RelationType.DataFields.Add(javaField);

                        // Виртуальному дочернему полю задаются тип, связанный тип и поле отношения; поле невидимо
                        javaField.FieldType = dataFieldParent.RelationType.Type;
                        javaField.RelationType = dataType;
                        javaField.RelationField = dataFieldParent.Name;

                        // Virtual fields are hidden from the user.
                        javaField.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Проверяет связи списковых полей.
        /// Создает виртуальные списковые поля в связанных типах, если они отсутствуют или ссылаются на другой тип.
        /// </summary>
        /// <param name="assembly"></param>
        private void CheckListRelation(IDataAssembly assembly)
        {
            // Ensures that each list field has a same-named list field on the related type,
            // pointing back.
            foreach (IDataType dataType in assembly.DataTypes)
            {
                // Перебираем все списковые поля
                foreach (IDataFieldList dataField in dataType.DataFieldsList)
                {
                    // Здесь проверем наличие этих полей в связанных типах и добавляем в них, если их нет
                    IDataFieldList targetField = dataField.RelationType.DataFieldsList[dataField.Name];
                    // Example: Project.Members lists Person. Person gets a hidden "Members" list
                    // pointing to Project, unless it already has a Members list pointing to
                    // Project. The added field then passes this check when Person is visited.
                    if (targetField == null || (targetField.RelationType != dataField.DataType))
                    {
                        CreateListField(dataField.RelationType, dataField.Name, dataField.DataType);
                    }
                }
            }
        }

        /// <summary>
        /// Добавляет в параметр данных ListType - Поле типа <see cref="ReflectionDataFieldList"/> .
        /// </summary>
        /// <param name="listType">Тип списка.</param>
        /// <param name="relationField">Свойство отношения.</param>
        /// <param name="relationType">Тип отношения.</param>
        private void CreateListField(IDataType listType, string relationField, IDataType relationType)
        {
            // The new field takes the relation name both as its Name and as its display Text.
            ReflectionDataFieldList listField = new ReflectionDataFieldList();

            listField.Name = relationField;
            listField.Text = relationField;

            listType.DataFields.Add(listField);
            listField.IsVirtualList = true;

            listField.FieldType = relationType.Type;
            listField.RelationType = relationType;

            // Hidden like the other virtual fields.
            listField.Visible = false;
        }

        /// <summary>
        /// Добавляет в параметр данных parentType - поле типа <see cref="ReflectionDataFieldParent"/>.
        /// </summary>
        /// <param name="parentType">Родительский тип.</param>
        /// <param name="relationField">Имя поля отношения.</param>
        /// <param name="relationType">Тип отношения.</param>
        private void CreateParentField(IDataType parentType, string relationField, IDataType relationType)
        {
            // Creates a hidden parent field named after the relation, whose FieldType and
            // RelationType point to relationType.
            ReflectionDataFieldParent javaField = new ReflectionDataFieldParent()
            {
                IsVirtualParent = true,
                Name = relationField,
                Text = relationField
            };

            parentType.DataFields.Add(javaField);

            // Виртуальному родительскому полю задаются тип и связанный тип; поле невидимо
            javaField.FieldType = relationType.Type;
            javaField.RelationType = relationType;
            javaField.Visible = false;
        }

        /// <summary>
        /// Проверяет наличие основного поля. 
        /// В случае, если о основном поле нет сведений, поиск осуществляется в базовых классах 
        /// и поле с наименьшим уровнем вложенности в иерархии реализации принимается как основное. 
        /// Если оставить свойства, которые нужно сделать основными, только в разных классах реализации,
        /// результат будет неопределенным.
        /// </summary>
        /// <param name="dataType">Тип данных.</param>
        private void CheckMainDataField(IDataType dataType)
        {
            // Keeps Main only on the Main field declared closest to the type in its inheritance
            // chain. Example: for C : B : A, with Main fields declared in A (depth 2) and C (depth
            // 0), C's field keeps Main and A's is cleared.
            IDataFieldPrimitive mainDataField = null;
            // Starting at the maximum value means the first Main field found is always taken.
            int maxNested = Int32.MaxValue;
            foreach (IDataFieldPrimitive dataField in dataType.DataFieldsPrimitive)
            {
                if (dataField.Main)
                {
                    int nested = 0;
                    Type baseClassType = dataType.Type;
                    // Counts the steps from the type up to the field's declaring type. If that
                    // type is never reached, the count ends at the length of the chain.
                    while (baseClassType != null)
                    {
                        if (baseClassType == ((ReflectionDataFieldPrimitive)dataField).Object.DeclaringType)
                        {
                            break;
                        }

                        baseClassType = baseClassType.BaseType;
                        nested++;
                    }

                    // The comparison is strict, so among fields at equal depth the first one seen
                    // wins and later ones are cleared.
                    if (maxNested > nested)
                    {
                        if (mainDataField != null)
                        {
                            // Demotes the previously chosen field once a closer one is found.
                            mainDataField.Main = false;
                        }
                        maxNested = nested;
                        mainDataField = dataField;
                    }
                    else
                    {
                        dataField.Main = false;
                    }
                }
            }
        }

        /// <summary>
        /// Возвращает тип данных сборки, соответствующий указанному типу.
        /// </summary>
        private DataType GetType(Type type, IDataAssembly assembly)
        {
            // A field without a FieldType gets a null RelationType.
            if (type == null)
            {
                return null;
            }
            // Matches on the CLR type wrapped by each reflection data type and takes the first
            // match. Types that are not reflection-backed are ignored.
            return assembly.DataTypes.OfType<ReflectionDataType>().FirstOrDefault(dataType => dataType.Object == type);
        }

        /// <summary>
        /// Обрабатывает событие подсветки атрибутом рефлексивного значения лист свойства класса.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Аргументы.</param>
        private void DataFieldListReflectionReflectAction(object sender, ReflectionEventArgs<PropertyInfo> e)
        {
            // The list target type comes from the attribute, or otherwise from the property's
            // List<T> element type.
            ReflectionDataFieldList dataField = new ReflectionDataFieldList();

            dataField.FieldType = ((DataFieldListAttribute)e.Attribute).RelationType;
            dataField.IsOrdered = ((DataFieldListAttribute)e.Attribute).IsOrdered;

            // Null when the attribute gives no type. GetRelationType then also gives null unless
            // the property is exactly List<T>.
            if (dataField.FieldType == null)
            {
                Type generType = e.ReflectionInfo.PropertyType;
                dataField.FieldType = GetRelationType(generType);
            }

            // The built field is handed back to the reflector through e.Item.
            e.Item = dataField;

            SetSerializationConverter(e, dataField);
        }

        /// <summary>
        /// Обрабатывает событие подсвета атрибутом рефлексивного дочернего поля класса.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Аргументы.</param>
        private void DataFieldChildReflectionReflectAction(object sender, ReflectionEventArgs<PropertyInfo> e)
        {
            // The child target type comes from the attribute, or otherwise from the property's
            // List<T> element type.
            DataFieldChildAttribute attr = e.Attribute as DataFieldChildAttribute;

            ReflectionDataFieldChild dataField = new ReflectionDataFieldChild();
            dataField.FieldType = attr.RelationType;
            dataField.RelationField = attr.RelationField;
            dataField.IsPrivateRef = attr.IsPrivateRef;
            dataField.IsOrdered = attr.IsOrdered;

            if (dataField.FieldType == null)
            {
                Type generType = e.ReflectionInfo.PropertyType;
                dataField.FieldType = GetRelationType(generType);
            }

            e.Item = dataField;

            SetSerializationConverter(e, dataField);
        }

        /// <summary>
        /// Обрабатывает событие подсвета атрибутом рефлексивного родительского поля класса.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Аргументы.</param>
		private void DataFieldParentReflectionReflectAction(object sender, ReflectionEventArgs<PropertyInfo> e)
        {
            // The parent target type comes from the attribute, or otherwise from the property's
            // own type rather than an element type.
            DataFieldParentAttribute attr = e.Attribute as DataFieldParentAttribute;

            ReflectionDataFieldParent dataField = new ReflectionDataFieldParent();
            dataField.FieldType = attr.RelationType;
            dataField.IsPrivateRef = attr.IsPrivateRef;

            if (dataField.FieldType == null)
            {
                dataField.FieldType = e.ReflectionInfo.PropertyType;
            }

            e.Item = dataField;
            dataField.AllowFilter = attr.AllowFilter;
            dataField.MainImage = attr.MainImage;
            SetSerializationConverter(e, dataField);
        }

        /// <summary>
        /// Обрабатывает событие подсвета атрибутом рефлексивного простого поля класса.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Аргументы.</param>
		private void DataFieldPrimitiveReflectionReflectAction(object sender, ReflectionEventArgs<PropertyInfo> e)
        {
            // Copies the primitive attribute's options onto a new field and registers a filter if
            // the attribute allows one.
            DataFieldPrimitiveAttribute attr = e.Attribute as DataFieldPrimitiveAttribute;

            ReflectionDataFieldPrimitive dataField = new ReflectionDataFieldPrimitive();

            // Main is copied only when it is true.
            if (attr.Main)
            {
                dataField.Main = attr.Main;
            }
            dataField.IsLazyLoad = attr.LazyLoad;
            dataField.IsDependent = attr.Dependent;
            dataField.MainImage = attr.MainImage;

            if (attr.HasDefaulValue)
            {
                object defaultValue = attr.DefaultValue;
                if (defaultValue.GetType().IsEnum)
                {
                    dataField.DefaultValue = LocalizationManager.Localize(defaultValue);
                }
                dataField.DefaultValue = defaultValue;
            }
            // MaxLength is copied unconditionally.
            dataField.MaxLength = attr.MaxLength;

            e.Item = dataField;

            // The filter is registered under DeclaringType, so an inherited property registers on
            // the base type that declares it.
            if (attr.AllowFilter)
            {
                DataFieldFilter dataProperty = new DataFieldFilter(dataField);
                DataFieldFilterCache.AddFilterProp(e.ReflectionInfo.DeclaringType, dataProperty);
            }
            SetSerializationConverter(e, dataField);
        }

        /// <summary>
        /// Sets the serialization converter.
        /// </summary>
        /// <param name="e">The Reflection event arguments.</param>
        /// <param name="dataField">The data field.</param>
        private static void SetSerializationConverter(ReflectionEventArgs<PropertyInfo> e, DataField dataField)
        {
            // One converter is built per attribute, each through a parameterless constructor. With
            // several attributes, the last one assigned is kept.
            DataSerializationConverterAttribute[] attributes = e.ReflectionInfo.GetCustomAttributes(typeof(DataSerializationConverterAttribute), true) as DataSerializationConverterAttribute[];

            foreach (DataSerializationConverterAttribute converterAttribute in attributes)
            {
                dataField.SerializationConverter = new SerializationConverter(Activator.CreateInstance(converterAttribute.Type) as SerializationConverters.IDataSerializationConverter, converterAttribute.Parameter);
            }
        }

        /// <summary>
        /// Обрабатывает событие подсвета атрибутом рефлексивного класса.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Аргументы.</param>
        private void DataTypeReflectionReflectAction(object sender, ReflectionEventArgs<Type> e)
        {
            // Copies the type-level options from the DataTypeAttribute onto a new
            // ReflectionDataType.
            DataTypeAttribute attr = e.Attribute as DataTypeAttribute;

            ReflectionDataType dataType = ReflectionDataType.Create();
            dataType.IsMergeCategory = attr.IsMergeCategory;
            dataType.IsSorted = attr.IsSorted;
            dataType.MenuProvider = attr.MenuProvider;
            dataType.IsObsolete = attr.IsObsolete;
            dataType.Initializator = attr.Initializator;
            dataType.PreFilterType = attr.PreFilter;

            // Only the first old-name attribute is used.
            DataTypeOldNameAttribute[] oldNameAtts = (DataTypeOldNameAttribute[])e.ReflectionInfo.GetCustomAttributes(typeof(DataTypeOldNameAttribute), true);
            if (oldNameAtts.Length > 0)
            {
                dataType.OldName = oldNameAtts[0].OldName;
            }
            e.Item = dataType;

            // Attributes whose DbConverter is null are skipped, and the model is called only when
            // at least one converter remains.
            DbConverterAttribute[] dbConverterAttrs = (DbConverterAttribute[])e.ReflectionInfo.GetCustomAttributes(typeof(DbConverterAttribute), true);
            List<IDbConverter> converters = new List<IDbConverter>();
            for (int iAtt = 0; iAtt < dbConverterAttrs.Length; iAtt++)
            {
                if (dbConverterAttrs[iAtt].DbConverter != null)
                {
                    converters.Add(dbConverterAttrs[iAtt].DbConverter);
                }
            }
            if (converters.Count > 0)
            {
                _dataModel.AddConverters(dataType, converters);
            }
        }

        /// <summary>
        /// Обрабатывает событие подсветки атрибутом рефлексивного класса сборки.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Аргументы.</param>
        private void AssemblyReflectionReflectAction(object sender, ReflectionEventArgs<Assembly> e)
        {
            // Builds the data assembly and copies its visibility from the attribute.
            ReflectionDataAssembly dataAssembly = new ReflectionDataAssembly();
            dataAssembly.Visible = ((DataAssemblyAttribute)e.Attribute).Visible;
            e.Item = dataAssembly;

            // The new assembly is added only if the model has none for this Assembly yet, but it
            // is still handed back through e.Item either way.
            if (_dataModel.DataAssemblies[e.ReflectionInfo] == null)
            {
                _dataModel.DataAssemblies.Add(dataAssembly);
            }
        }

        /// <summary>
        /// Получить тип реляции.
        /// </summary>
        private static Type GetRelationType(Type propType)
        {
            // Only an exact List<T> yields its element type T. Any other property type gives null.
            if (propType.IsGenericType && propType.GetGenericTypeDefinition() == typeof(List<>))
            {
                return propType.GetGenericArguments()[0];
            }
            return null;
        }
        #endregion
    }
}

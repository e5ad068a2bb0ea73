/*
 * For each type the app domain provider returns, the test checks that every dynamic filter on its
 * properties can be built. For each property it asks the constructor types provider for the
 * parameter types of the filter's constructors. Each parameter type must either be in the set of
 * ComponentAttribute types and their interfaces or be assignable from the type that owns the
 * property. Every failure adds a localized line to one shared builder, and a single assertion at
 * the end fails with all collected lines.
 */
using Prisarix.Platform.AutoTest;

using Prisarix.Studio.AutoTest;
using Prisarix.CAE.Localization;
using Prisarix.Kit.Reflection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Extensions;
using Prisarix.Common.Guard;

namespace Prisarix.CAE.AutoTests
{
    /// <summary>
    /// Автотест проверяет правильность конструируемости всех ДинамическихЗначений составных вложенных фильтров.
    /// </summary>
    [Platform.AutoTest.CwTestClass(Text = "Проверка динамических свойств")]
    public sealed class AutoTestDynamicProperties
    {
        private readonly IAppDomainProvider _appDomainProvider;
        private readonly IDynamicPropertyConstructorTypesProvider _constructorTypesProvider;

        public AutoTestDynamicProperties(IAppDomainProvider appDomainProvider, IDynamicPropertyConstructorTypesProvider constructorTypesProvider)
        {
            // Both dependencies are required; a null one throws before any field is set.
            ThrowIf.Argument.IsNull(appDomainProvider, nameof(appDomainProvider));
            ThrowIf.Argument.IsNull(constructorTypesProvider, nameof(constructorTypesProvider));
            _appDomainProvider = appDomainProvider;
            _constructorTypesProvider = constructorTypesProvider;
        }

        /// <summary>
        /// Проверка конструируемости атрибута свойства <see cref="DynamicPropertyFilterAttribute"/>.
        /// </summary>
        [CwTest]
        public void CheckProperties()
        {
            bool areValid = true;
            StringBuilder builder = new StringBuilder();

            // The component set is built once before the type loop, so each parameter lookup is a
            // hash set lookup.
            var types = GetTypesWithComponentAttribute();
            foreach (Type curType in _appDomainProvider.GetTypes())
            {
                // The loop does not stop at the first invalid type, so the message lists the
                // failures of all types.
                if (!IsPropertiesFiltersConstructable(curType, types, builder))
                {
                    areValid = false;
                }
            }
            Assert.True(areValid, builder.ToString());
        }

        /// <summary>
        /// Проверяет возможно ли создание динамического фильтра у свойства.
        /// </summary>
        /// <param name="curType">Тип</param>
        /// <param name="components">Множество типов с атрибутом <see cref="ComponentAttribute "/>.</param>
        /// <param name="errorMessage">Сообщение об ошибке</param>
        /// <returns>Возвращает true, если все параметры этого фильтра доступны автотесту, иначе false.</returns>
        private bool IsPropertiesFiltersConstructable(Type curType, ICollection<Type> components, StringBuilder errorMessage)
        {
            bool isValid = true;
            // GetProperties without binding flags returns public properties only.
            PropertyInfo[] properties = curType.GetProperties();

            foreach (PropertyInfo curProperty in properties)
            {
                var parameters = _constructorTypesProvider.GetConstructorParameters(curProperty);

                foreach (var curParameter in parameters)
                {
                    // A parameter also passes when the owning type can be assigned to it. For
                    // example, if type A implements IFoo and a filter on one of A's properties
                    // needs IFoo, the check passes even when no component provides IFoo.
                    if (!components.Contains(curParameter) && !curParameter.IsAssignableFrom(curType))
                    {
                        isValid = false;
                        // %1, %2 and %3 in the localized text are replaced with the type, property
                        // and parameter names.
                        errorMessage.Append(CaeProjectLocalizationDictionary.ПроверкаДинамическихСвойствОшибка.GetLocalizedString().Replace("%1", curType.Name).Replace("%2", curProperty.Name).Replace("%3", curParameter.Name));
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// Получает типы, которые обрамлены атрибутом ComponentAttribute, а также все интерфейсы, которые они реализуют.
        /// </summary>
        /// <returns>Возвращает множество типов и интерфейсов.</returns>
        private HashSet<Type> GetTypesWithComponentAttribute()
        {
            HashSet<Type> types = new HashSet<Type>();

            // Only the keys of the map returned for ComponentAttribute are used, meaning the
            // marked types themselves.
            foreach (var type in AppDomain.CurrentDomain.GetAttributesByTypes<ComponentAttribute>().Keys)
            {
                if (!types.Contains(type))
                    types.Add(type);

                // Interfaces are added so that a constructor parameter typed as an interface
                // counts as available when any component implements it.
                foreach (var it in type.GetInterfaces())
                {
                    if (!types.Contains(it))
                        types.Add(it);
                }
            }

            return types;
        }
    }
}

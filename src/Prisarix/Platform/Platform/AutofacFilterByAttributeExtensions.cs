/*
 * Adds an Autofac parameter rule for constructor parameters marked with
 * DependencyAttributeFilterAttribute. Such a parameter is filled from the types that
 * IAttributeFilteringData lists for the attribute type named in the marker. A parameter whose type
 * passes IsGenericEnumerableInterfaceType receives instances of all listed types. Any other
 * parameter receives the first listed type, or null. The private generic filters are reached only
 * through the cached MethodInfo fields, closed over the element type at resolve time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Builder;
using Guard;
using Prisarix.Utils;

namespace Prisarix.Platform.Platform
{
    internal static class AutofacFilterByAttributeExtensions
    {
        /// <summary>
        /// Generic method definitions, looked up once by name. ResolveParameter closes them with
        /// MakeGenericMethod for each parameter's element type.
        /// </summary>
        private static readonly MethodInfo FilterOneMethod = typeof(AutofacFilterByAttributeExtensions).GetTypeInfo()
                                                                                                      .GetDeclaredMethod(nameof(FilterOne));

        private static readonly MethodInfo FilterAllMethod = typeof(AutofacFilterByAttributeExtensions).GetTypeInfo()
                                                                                                       .GetDeclaredMethod(nameof(FilterAll));

        private static Type GetElementType(Type type)
        {
            // For a type accepted by IsGenericEnumerableInterfaceType this returns its first
            // generic argument, so IEnumerable<IFoo> yields IFoo. Any other type is returned
            // unchanged.
            return !type.IsGenericEnumerableInterfaceType() ? type : type.GetTypeInfo().GenericTypeArguments[0];
        }

        /// <summary>
        /// Фильтрует типы, которые удовлетворяют указанному атрибуту
        /// </summary>
        /// <typeparam name="TLimit">The service type being registered.</typeparam>
        /// <typeparam name="TReflectionActivatorData">The reflection activator data.</typeparam>
        /// <typeparam name="TRegistrationStyle">The registration style.</typeparam>
        /// <param name="builder">The builder.</param>
        /// <param name="attributeFilteringData">Содержит в себе данные предраспределенные по атрибутам</param>
        public static IRegistrationBuilder<TLimit, TReflectionActivatorData, TRegistrationStyle>
            WithCustomAttributeFiltering<TLimit, TReflectionActivatorData, TRegistrationStyle>(
                this IRegistrationBuilder<TLimit, TReflectionActivatorData, TRegistrationStyle> builder,
                IAttributeFilteringData attributeFilteringData)
            where TReflectionActivatorData : ReflectionActivatorData
        {
            ThrowIf.Argument.IsNull(builder, nameof(builder));

            // The first lambda selects only parameters carrying the marker attribute, searched
            // with inherit set to true. The second lambda supplies their value. Other parameters
            // are left to Autofac's normal resolution.
            return builder.WithParameter((p, c) => p.GetCustomAttributes<DependencyAttributeFilterAttribute>(true).Any(),
                                         (p, c) => ResolveParameter(attributeFilteringData, p, c));
        }

        private static object ResolveParameter(IAttributeFilteringData attributeFilteringData, ParameterInfo parameter, IComponentContext context)
        {
            // If a parameter carries several marker attributes, only the first one's AttributeType
            // is used.
            Type attrType = parameter.GetCustomAttributes<DependencyAttributeFilterAttribute>(true).First().AttributeType;
            Type type = GetElementType(parameter.ParameterType);
            // The element type differs from the parameter type only for enumerable parameters.
            // Those get FilterAll, and everything else gets FilterOne.
            MethodInfo methodInfo = type != parameter.ParameterType ? FilterAllMethod : FilterOneMethod;
            // The filters are static, so the target is null. Exceptions thrown by context.Resolve
            // come back wrapped in TargetInvocationException by MethodInfo.Invoke.
            return methodInfo.MakeGenericMethod(type).Invoke(null, new object[] { context, attributeFilteringData, attrType });
        }

        // ReSharper disable once UnusedMember.Local
        private static T FilterOne<T>(IComponentContext context, IAttributeFilteringData attributeFilteringData, Type attrType) where T : class
        {
            // Only the first type returned by GetTypesWithAttribute is used, so its ordering
            // decides which implementation wins.
            Type type = attributeFilteringData.GetTypesWithAttribute(attrType).FirstOrDefault();
            if (type != null)
            {
                return (T)context.Resolve(type);
            }

            // With no matching type, the constructor parameter receives null rather than causing a
            // resolution failure.
            return null;
        }

        // ReSharper disable once UnusedMember.Local
        private static IEnumerable<T> FilterAll<T>(IComponentContext context, IAttributeFilteringData attributeFilteringData, Type attrType)
        {
            // Every matching type is resolved and cast to T, and the results are returned as an
            // array. No match gives an empty array.
            var objs = new List<T>();

            IEnumerable<Type> types = attributeFilteringData.GetTypesWithAttribute(attrType);
            objs.AddRange(types.Select(type => (T)context.Resolve(type)));
            return objs.ToArray();
        }
    }
}

using Prisarix.Utils;
using Prisarix.Kit.Reflection;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;

namespace Prisarix.CAE.AutoTests
{
    /// <summary>
    /// This class is itself marked as a component, so it joins the set that
    /// AutoTestDynamicProperties treats as available.
    /// </summary>
    [Component]
    public sealed class DynamicPropertyConstructorTypesProvider : IDynamicPropertyConstructorTypesProvider
    {
        /// <summary>
        /// Collects parameter types from every public constructor of the build agent type named in
        /// the property's DynamicPropertyFilterAttribute. A type used by several constructors is
        /// listed several times, and a missing attribute yields an empty list.
        /// </summary>
        public IReadOnlyList<Type> GetConstructorParameters(PropertyInfo curProperty)
        {
            List<Type> parameters = new List<Type>();

            // Получаем атрибут динамического фильтра свойства.
            DynamicPropertyFilterAttribute? AcadDynamicPropertyAttr = curProperty.GetCustomAttribute<DynamicPropertyFilterAttribute>();

            if (AcadDynamicPropertyAttr == null)
                return parameters;

            // Получаем тип BuildAgent.
            Type? DynamicPropertyType = GetDynamicPropertyConstructorArgument(AcadDynamicPropertyAttr);

            if (DynamicPropertyType != null)
            {
                // Получаем его конструкторы.
                ConstructorInfo[] curConstructors = DynamicPropertyType.GetConstructors();

                foreach (ConstructorInfo curConstructor in curConstructors)
                {
                    // Получаем параметры конструкторов.
                    ParameterInfo[] paramConstructors = curConstructor.GetParameters();

                    foreach (ParameterInfo curParam in paramConstructors)
                    {
                        parameters.Add(curParam.ParameterType);
                    }
                }
            }
            return parameters;
        }

        /// <summary>
        /// Получает одиночный агент строительства, который передается в атрибут <see cref="DynamicPropertyFilterAttribute"/>.
        /// </summary>
        /// <returns>Возвращает тип <see cref="Cad.Model.BuildAgents.BuildAgent"/>, если он существует у атрибута, иначе null.</returns>
        private Type? GetDynamicPropertyConstructorArgument(DynamicPropertyFilterAttribute attr)
        {
            // Получение приватного поля _buildAgent
            FieldInfo? agentField = attr.GetType().GetField("_buildAgent", BindingFlags.Instance | BindingFlags.NonPublic);

            if (agentField == null)
                return null;

            // Получение значения поля.
            var val = agentField.GetValue(attr);

            if (val == null)
                return null;

            // Получение внутреннего хэндлера строительного агента, в котором находится тип.
            PropertyInfo? agentType = val.GetType().GetProperty("Type", BindingFlags.Instance | BindingFlags.NonPublic);

            if (agentType == null)
                return null;

            // Получение типа.
            return agentType.GetValue(val) as Type;
        }
    }
}

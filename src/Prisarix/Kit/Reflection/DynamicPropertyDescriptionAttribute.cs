using System;

namespace Prisarix.Kit.Reflection
{
    /// <summary>
    /// Вычисляет описание свойства построителем <see cref="IDescriptionPropertyBuilder"/>,
    /// созданным для объекта.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class DynamicPropertyDescriptionAttribute : Attribute
    {
        private readonly DynamicPropertyAttributeBase<IDescriptionPropertyBuilder> _builderAgent;

        /// <param name="descriptionType">Тип, реализующий <see cref="IDescriptionPropertyBuilder"/>.</param>
        public DynamicPropertyDescriptionAttribute(Type descriptionType)
        {
            _builderAgent = new DynamicPropertyAttributeBase<IDescriptionPropertyBuilder>(descriptionType);
        }

        /// <summary>
        /// Описание свойства объекта <paramref name="inst"/>.
        /// </summary>
        public string GetDescription(object inst)
        {
            return _builderAgent.Create(inst).Description;
        }
    }
}

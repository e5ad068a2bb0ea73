using System;

namespace Prisarix.Kit.Reflection
{
    /// <summary>
    /// Показывает свойство в гриде, только когда построитель <see cref="IFilterPropertyProvider"/>,
    /// созданный для объекта, возвращает <see cref="IFilterPropertyProvider.Visible"/> = true.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class DynamicPropertyFilterAttribute : Attribute
    {
        // The name is read by reflection in the dynamic properties autotest.
        private readonly DynamicPropertyAttributeBase<IFilterPropertyProvider> _buildAgent;

        /// <param name="filterType">Тип, реализующий <see cref="IFilterPropertyProvider"/>.</param>
        public DynamicPropertyFilterAttribute(Type filterType)
        {
            _buildAgent = new DynamicPropertyAttributeBase<IFilterPropertyProvider>(filterType);
        }

        /// <summary>
        /// Видимо ли свойство у объекта <paramref name="inst"/>.
        /// </summary>
        public bool IsVisible(object inst)
        {
            return _buildAgent.Create(inst).Visible;
        }
    }
}

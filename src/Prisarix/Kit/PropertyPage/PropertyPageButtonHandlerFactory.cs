using System;
using System.ComponentModel;
using System.Linq;
using Prisarix.Platform.DbSyncronization;
using Prisarix.Platform.Platform;
using Prisarix.Reflection;
using Prisarix.Utils;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.Kit.PropertyPage
{
    /// <summary>
    /// Делает обработчик кнопки страницы свойств из контейнера (со службами, которые он просит в
    /// конструкторе), для свойства и выбранного объекта. Обработчик со стратегией синхронизации
    /// получает стратегию для типа редактируемых объектов, какую дает менеджер стратегий. Тип, не
    /// являющийся обработчиком, дает null.
    /// </summary>
    [Component]
    public sealed class PropertyPageButtonHandlerFactory : IPropertyPageButtonHandlerFactory
    {
        private readonly IContainer _container;
        private readonly IDbSyncStrategyManager _syncStrategyManager;

        public PropertyPageButtonHandlerFactory(IContainer container, IDbSyncStrategyManager syncStrategyManager)
        {
            _container = container;
            _syncStrategyManager = syncStrategyManager;
        }

        public PropPageButtonHandler CreateButtonHandler(Type handlerType, PropertyDescriptor prop, ICustomTypeDescriptor selectedItem)
        {
            if (_container.Resolve(handlerType) is not PropPageButtonHandler handler)
            {
                return null;
            }

            handler.PropDesc = prop;
            handler.ObjDesc = selectedItem;
            if (handler is SyncPropPageButtonHandler syncHandler)
            {
                var edited = ObjectTypeDescriptor.GetEditedObjects(selectedItem).FirstOrDefault();
                if (edited != null)
                {
                    syncHandler.SyncStrategy = _syncStrategyManager.GetStrategy(edited.GetType());
                }
            }

            return handler;
        }
    }
}

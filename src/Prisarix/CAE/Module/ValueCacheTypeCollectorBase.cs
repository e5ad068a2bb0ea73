using Prisarix.Acad;
using Prisarix.ModuleBase;
using Prisarix.Utils;
using System.Reflection;

namespace Prisarix.CAE.Module
{
    /// <summary>
    /// Базовый класс для формирования кэша по типам, помеченным кастомным атрибутом.
    /// </summary>
    /// <typeparam name="TTypeCache">Кеш УГО, в который необходимо поместить обработчик..</typeparam>
    /// <typeparam name="TAttributeCache">Кастомный атрибут для сложной логики обработчиков.</typeparam>
    public abstract class ValueCacheTypeCollectorBase<TTypeCache, TAttributeCache>: CwComponent
        where TTypeCache : class, IUgoTypeRegistrable where TAttributeCache : ValueCacheTypeAttributeBase
    {
        private readonly TTypeCache _cache;

        protected ValueCacheTypeCollectorBase(TTypeCache cache)
        {
            Guard.ThrowIf.Argument.IsNull(cache, nameof(cache));
            _cache = cache;
        }

        /// <summary>
        /// At start-up, every known type that has both the cache attribute and its own (not
        /// inherited) UGO type attribute is registered by id; a type that has only one of them is
        /// skipped.
        /// </summary>
        public override void Initialize()
        {
            foreach (var type in PrisarixTypesProvider.GetTypes())
            {
                if (type.GetCustomAttribute<TAttributeCache>()==null) continue;
                var acadTypeAttr = type.GetCustomAttribute<UgoTypeAttribute>(false);
                if (acadTypeAttr == null)
                    continue;
                _cache.AddType(acadTypeAttr.Id);
            }
        }
    }
}

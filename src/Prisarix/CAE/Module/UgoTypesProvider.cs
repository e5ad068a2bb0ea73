using Prisarix.Acad;
using Prisarix.Utils;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.Extensions;

namespace Prisarix.CAE.Module
{
    /// <summary>
    /// Базовый класс для провайдера УГО.
    /// </summary>
    public abstract class UgoTypesProvider:IUgoTypesProvider
    {
        /// <inheritdoc />
        public abstract IReadOnlyList<int> GetTypeList();

        /// <summary>
        /// Метод получения УГО из сборки, загруженной в тип переданного параметра.
        /// </summary>
        /// <typeparam name="TFromAssembly">Тип из сборки, из которой нужно взять УГО.</typeparam>
        /// <typeparam name="TSearchedType">Тип УГО, которое нужно найти.</typeparam>
        /// <returns></returns>
        protected IReadOnlyList<int> GetFromType<TFromAssembly, TSearchedType>()
        {
            // All non-abstract types of the assembly that can be assigned to the searched type are
            // scanned; types without a UGO attribute are skipped. GetTypes throws if some types in
            // the assembly cannot be loaded.
            return Assembly.GetAssembly(typeof(TFromAssembly))
                .GetTypes()
                .Where(myType => !myType.IsAbstract && typeof(TSearchedType).IsAssignableFrom(myType))
                .SelectNotNull(myType => myType.GetCustomAttribute<UgoTypeAttribute>())
                .Select((attr => attr.Id)).ToList();
        }
    }
}

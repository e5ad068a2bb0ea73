using Guard;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Utils;

// ReSharper disable once CheckNamespace
namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DsFactory
{
	/// <summary>
	///     Фабрика, создающая динамические данные варианта на чертеже
	/// </summary>
	[Component]
	public sealed class DsFactory : IDsFactory
	{
        /// <summary>
		/// Фабрика, производящая создание клонов объектов в базовом слое
		/// </summary>
        [NotNull,ItemNotNull]
        private readonly IWoFactory _cadServicesWoFactory;

        /// <summary>
		///     Конструктор
		/// </summary>
		public DsFactory(IWoFactory cadServicesWoFactory)
		{
            ThrowIf.Argument.IsNull(cadServicesWoFactory, nameof(cadServicesWoFactory));
			_cadServicesWoFactory = cadServicesWoFactory;
		}

		/// <inheritdoc />
		public ObjectId DeepCloneDs(ObjectId srcId)
		{
			// The clone is made entirely by the base-layer factory; this class only delegates.
			return _cadServicesWoFactory.DeepCloneDo(srcId);
		}
	}
}

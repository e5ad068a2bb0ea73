using Prisarix.Acad.Ifaces;
using Prisarix.Utils;

namespace Prisarix.Acad
{
	/// <summary>
	/// Прокси класс для создания объектов данных привязанные к объекту и сети (Dependency Injection)
	/// </summary>
	[Component]
	public sealed class ObjDataProxy : IWoDataSettings
	{
		private readonly IUgoTypes _ugoTypes;

		/// <summary>
		/// Конструктор
		/// </summary>
		public ObjDataProxy(IUgoTypes ugoTypes)
		{
			// Type lookups go through the injected registry, so the joint data type depends on its
			// registrations.
			_ugoTypes = ugoTypes;
		}

		/// <inheritdoc />
		public WoDataCreatorInfo WoDataSettings { get; } = new WoDataCreatorInfo();

		/// <inheritdoc />
		public System.Type GetJointDataType()
		{
			// NodeDataId starts at -1 and is used here as is, with no check that an id was set.
			return _ugoTypes.GetTypeById(WoDataSettings.NodeDataId);
		}
	}
}

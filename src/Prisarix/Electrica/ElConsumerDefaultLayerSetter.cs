/*
 * Assigns each ElConsumer the default layer named after its runtime type name, through the
 * injected layer setter; it is registered as a component and rejects a null setter at
 * construction.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
	[Component]
	internal sealed class ElConsumerDefaultLayerSetter : IDefaultDataSetterT<ElConsumer>
	{
		private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

		#region Конструкторы
		public ElConsumerDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
		{
			Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));

			_defaultLayerSetter = defaultLayerSetter;
		}
		#endregion

		#region Реализация интерфейсов
		public void SetupObject(ElConsumer objToSetup)
		{
			_defaultLayerSetter.SetDefaultLayer(objToSetup, objToSetup.GetType().Name);
		}
		#endregion
	}
}

using Prisarix.CAE.Module;
using Prisarix.ObjectLib.Core.Canals.CanalService;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Hosting
{
	/// <summary> Провайдер службы настройки реквизитов каналокладки "пустая" </summary>
	[Component]
	public sealed class AsuEmptyTraceDataSetterProvider : IEmptyTraceDataSetterProvider
	{
		/// <summary> Предоставить службу настройки реквизитов "пустая" </summary>
		/// <returns> Запрошенная служба </returns>
		public ITraceDataSetter ProvideEmptyTraceDataSetter()
		{
			// A new setter is made on each call, so callers never share one instance.
			return new EmptyVerticalCanalDataSetter();
		}
	}
}

using Prisarix.Utils;

namespace Prisarix.Electrica
{
	/// <summary>
	/// The mode is held as a settable property of this component.
	/// </summary>
	[Component]
	public sealed class ElSwitchCableSupplyModeService : IElSwitchCableSupplyModeService
	{
		#region IElSwitchCableSupplyModeService

		/// <summary>
		/// Режим прокладки кабелей в РУ
		/// </summary>
		public ElSwitchCableSupplyMode SwitchSupplyMode { get; set; }

		#endregion
	}
}

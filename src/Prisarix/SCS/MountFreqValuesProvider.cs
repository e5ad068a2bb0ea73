using System.Collections.Generic;
using Prisarix.ObjectLib.Core.Canals.CanalService;
using Prisarix.Studio;

namespace Prisarix.SCS
{
	#region References

	#endregion References

	/// <summary>
	/// Поставщик значений для поля частоты монтажа кабеля.
	/// </summary>
	public class MountFreqValuesProvider : ValueListConverterNonExclusive<object, double>
	{
		/// <summary>
		/// Ignores the edited objects and always offers the shared list from the CanalOptions
		/// singleton.
		/// </summary>
		protected override List<double> GetValues(object objects)
		{
			return CanalOptions.Instance.MountFreqList;
		}
	}
}

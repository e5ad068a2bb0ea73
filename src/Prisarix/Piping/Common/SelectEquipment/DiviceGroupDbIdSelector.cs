/*
 * Reports the DbIdType of the wrapped device group item, read anew at each SelectType call.
 */
using System;
using Prisarix.Data.UI;

namespace Prisarix.Piping.Common.SelectEquipment
{
	public class DiviceGroupDbIdSelector : IObjectTypeSelector
	{
		private readonly TbDeviceGroupItem _deviceGroup;

		public DiviceGroupDbIdSelector(TbDeviceGroupItem deviceGroup)
		{
			_deviceGroup = deviceGroup;
		}

		public Type SelectType() => _deviceGroup.DbIdType;
	}
}

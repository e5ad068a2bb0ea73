/*
 * Declares one service call that sets wire values on a given list of IDataObject items.
 */
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.Platform.Localization;
using System.Windows;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWires.AutoValueSetter
{
	public interface IAutoValueWireSetService
	{
		void SetValuesToWire(List<Prisarix.Data.IDataObject> objects);
	}
}

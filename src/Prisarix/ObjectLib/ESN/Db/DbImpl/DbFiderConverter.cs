/*
 * For each record, appends every feeder in FiderListOld to the kit feeder list, clears the old
 * list and saves the object. Records whose old list is empty are skipped, and a record missing
 * either type throws.
 */
namespace Prisarix.ObjectLib.ESN.Db.DbImpl;

using System;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.Data;

/// <summary>
/// Перенос Фидеров со старого объекта в новый
/// </summary>
public sealed class DbFiderConverter : IDbConverter
{
	public int PriorityLevel => 0;

	public void Convert(IDataTypedSource dataTypedSource)
	{
		foreach (var obj in dataTypedSource.DataObjects)
		{
			var objKitFiderList = obj.Object as DbObjectKitFiderListProvider ?? throw new Exception();

			var withFider = obj.Object as IFiderDbBusOld ?? throw new Exception();

			if (withFider.FiderListOld.Count == 0)
			{
				continue;
			}

			foreach (var fider in withFider.FiderListOld)
			{
				objKitFiderList.AddNewFiderKitItem(fider);
			}

			withFider.FiderListOld.Clear();
			obj.SaveObject(objKitFiderList);
		}
	}
}

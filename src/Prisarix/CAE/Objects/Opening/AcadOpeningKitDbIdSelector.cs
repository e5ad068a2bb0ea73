/*
 * Returns the opening kit database type for object type selection.
 */
using System;
using Prisarix.CAE.Db.DbDevice.Opening;
using Prisarix.Data.UI;

namespace Prisarix.CAE.Objects.Opening;
public class AcadOpeningKitDbIdSelector : IObjectTypeSelector
{
	public Type SelectType()
	{
		return typeof(DbOpeningKit);
	}
}

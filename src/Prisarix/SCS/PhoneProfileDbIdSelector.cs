/*
 * Returns the runtime type of the phone-profile empty object reference as the selectable type.
 */
using Prisarix.ObjectLib.SCS.Db.DbPhone;
using Prisarix.Data.UI;
using System;

namespace Prisarix.SCS
{
	public class PhoneProfileDbIdSelector : IObjectTypeSelector
	{
		public Type SelectType()
		{
			return DbScsPhoneProfile.EmptyObjRef.GetType();
		}
	}
}

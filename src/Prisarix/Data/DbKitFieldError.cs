/*
 * Names a property that could not be loaded from kit XML.
 */
using System.Reflection;


namespace Prisarix.Data

{
	public class DbKitFieldError
	{
		public PropertyInfo Property { get; set; }
	}
}

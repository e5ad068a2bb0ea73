/*
 * Two winding connection schemes, each paired by the attribute with a short label.
 */
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    [EnumAttribute(new object[] { WendingConnectingScheme.DELTA, "∆/Y-o", WendingConnectingScheme.NOT_DELTA, "Y/Y-o" })]
	public enum WendingConnectingScheme
	{
		DELTA = 0,
		NOT_DELTA = 1
	}
}

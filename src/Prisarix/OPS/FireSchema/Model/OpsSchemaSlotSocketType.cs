/*
 * Kinds of slot socket in the fire schema: interface, bus, relay and power.
 */
using Prisarix.Reflection;

namespace Prisarix.OPS.FireSchema.Model;

public enum OpsSchemaSlotSocketType
{
	Interface,
	Bus,
	Relay,
	Power
}

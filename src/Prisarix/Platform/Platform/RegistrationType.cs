/*
 * Registration options as bit flags, so they combine: AsImplementedInterfaces | SingleInstance
 * gives 3.
 */
using System;

namespace Prisarix.Platform.Platform;

[Flags]
public enum RegistrationType
{
	AsImplementedInterfaces = 1,

	SingleInstance = 2,

	AutoActivate = 4,
}

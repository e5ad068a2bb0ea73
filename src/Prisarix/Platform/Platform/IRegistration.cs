/*
 * Describes one type to register: the type, its RegistrationType flags and a factory delegate.
 */
using System;

namespace Prisarix.Platform.Platform;

public interface IRegistration
{
	Type Type
	{
		get;
	}

	RegistrationType RegistrationType
	{
		get;
	}

	Func<object> CreateAction
	{
		get;
	}
}

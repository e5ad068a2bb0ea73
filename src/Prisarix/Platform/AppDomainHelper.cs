/*
 * Exposes two AppDomain type-lookup extension methods as instance methods of a component, so
 * callers can reach them through the IAppDomainHelper interface.
 */
using System;
using System.Collections.Generic;
using Prisarix.Extensions;
using Prisarix.Utils;

namespace Prisarix.Platform
{
	[Component]
	public sealed class AppDomainHelper : IAppDomainHelper
	{

		public IEnumerable<Type> GetTypes(AppDomain source)
		{
			return source.GetTypes( );
		}

		public IEnumerable<Type> LoadTypesWithAttribute(AppDomain curDomain, Type attributeType)
		{
			return curDomain.LoadTypesWithAttribute(attributeType);
		}
	}
}

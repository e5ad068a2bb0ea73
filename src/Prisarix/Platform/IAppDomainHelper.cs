/*
 * Lists the types of an application domain: all of them, or only those carrying a given attribute
 * type.
 */
using System;
using System.Collections.Generic;

namespace Prisarix.Platform;

public interface IAppDomainHelper
{
	IEnumerable<Type> GetTypes(AppDomain source);

	IEnumerable<Type> LoadTypesWithAttribute(AppDomain curDomain, Type attributeType);
}

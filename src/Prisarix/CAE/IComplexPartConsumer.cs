/*
 * Contract for an object that exposes a list of consumer data together with the composite object
 * behind it.
 */
using System.Collections.Generic;

namespace Prisarix.CAE
{
	public interface IComplexPartConsumer
	{
		List<IConsumerData> GetComplexConsumerData();
		object GetComplexObject();
	}
}

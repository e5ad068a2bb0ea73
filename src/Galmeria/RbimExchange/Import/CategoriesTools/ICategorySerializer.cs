/*
 * Declares one parameterless call that returns string pairs as a dictionary.
 */
using System.Collections.Generic;

namespace Galmeria.RbimExchange.Import.CategoriesTools
{
	public interface ICategorySerializer
	{
		Dictionary<string, string> Deserialize();
	}
}

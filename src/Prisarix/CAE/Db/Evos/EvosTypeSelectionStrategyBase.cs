/*
 * Decides by reflection whether a concrete type qualifies for Evos export through TAttribute.
 * Subclasses add their own checks by overriding HasAdditionalRequirements, which passes by
 * default.
 */
using System.Reflection;
using Prisarix.CAE.Db.Evos.Interface;

namespace Prisarix.CAE.Db.Evos;

internal abstract class EvosTypeSelectionStrategyBase<TAttribute> : IEvosTypeSelectionStrategy
	where TAttribute : System.Attribute
{
	public bool IsMatch(System.Type type)
	{
		if (type == null || type.IsAbstract)
		{
			return false;
		}

		// A sealed type that carries the attribute directly matches outright. Any other type whose
		// own or inherited attribute is found must also pass HasAdditionalRequirements, so an
		// unsealed type with its own attribute goes through the second branch.
		return (HasOwnAttribute(type) && type.IsSealed)
			|| (HasInheritedAttribute(type) && HasAdditionalRequirements(type));
	}

	protected virtual bool HasAdditionalRequirements(System.Type type)
	{
		return true;
	}

	private static bool HasOwnAttribute(MemberInfo type)
	{
		return type.GetCustomAttribute<TAttribute>(false) != null;
	}

	private static bool HasInheritedAttribute(MemberInfo type)
	{
		return type.GetCustomAttribute<TAttribute>(true) != null;
	}
}

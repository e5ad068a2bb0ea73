using System.Reflection;

using Prisarix.Studio.Tree;

namespace Prisarix.Reflection
{
	/// <summary>
	/// Reflects members of type T, selected by Binding.
	/// </summary>
	public interface ITypeMemberReflection<T> : IReflection<T> where T : MemberInfo
	{
        /// <summary>
        /// Which field or properties should be
        /// analyzed
        /// </summary>
		BindingFlags Binding{ get; set;}
	}
}

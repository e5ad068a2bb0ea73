/*
 * Tree control filter base that shows an object only when its runtime type exactly equals the type
 * given at construction; subclasses do not match.
 */
using System;
using Prisarix.Common.Guard;

namespace Prisarix.Data.Forms.CustomControlServices
{
	public abstract class ShowTreeControlFilter : IShowTreeControlFilter
	{
		private readonly Type _objectType;

		protected ShowTreeControlFilter(Type objectType)
		{
			Guard.ThrowIf.Argument.IsNull(objectType, "objectType");

			_objectType = objectType;
		}

		public bool IsShow(object obj)
		{
			return obj.GetType() == _objectType;
		}
	}
}

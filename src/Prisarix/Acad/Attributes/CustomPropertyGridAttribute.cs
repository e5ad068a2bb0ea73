/*
 * A marker attribute that carries no data and takes no constructor arguments.
 */
using System;

namespace Prisarix.Acad.Attributes
{
	public class CustomPropertyGridAttribute: Attribute
	{
        public CustomPropertyGridAttribute()
        {
        }
	}
}

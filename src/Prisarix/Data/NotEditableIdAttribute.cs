/*
 * Property marker attribute with no members; only one is allowed per property.
 */
using System;

namespace Prisarix.Data;

[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
public class NotEditableIdAttribute : Attribute
{
}

/*
 * Holds group descriptions that compare by Id alone, so any two with the same Id are equal and
 * hash alike, and an attribute that links a description class to the attribute type marking its
 * group's commands.
 */
using System;

namespace Prisarix.Acad.Quad_commands
{
	public abstract class QuadGroupDescription : IQuadGroupDescription, IEquatable<QuadGroupDescription>
	{
		protected QuadGroupDescription()
		{
		}

		public abstract string Id { get; }

		public abstract string Text { get; }

		/// <summary>
		/// Text and runtime type are ignored, and null is never equal.
		/// </summary>
		public bool Equals(QuadGroupDescription? other)
		{
			return other != null && other.Id == Id;
		}

		public override bool Equals(object? obj)
		{
			return Equals(obj as QuadGroupDescription);
		}

		public override int GetHashCode()
		{
			return Id.GetHashCode();
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class QuadGroupDescriptionAttribute : Platform.Platform.TypeRegistrarAttribute
	{
		public Type QuadGroupAttributeType { get; }

		public QuadGroupDescriptionAttribute(Type quadGroupAttributeType)
		{
			Guard.ThrowIf.Argument.IsNull(quadGroupAttributeType, nameof(quadGroupAttributeType));

			QuadGroupAttributeType = quadGroupAttributeType;
		}
	}
}

/*
 * An object counts as correct only when NegativeOrZero is false for each of depth, width and
 * height.
 */
using Prisarix.Extensions;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.Graphic.Services;

public static class ObjectWithDimensionsExtensions
{
	public static bool IsCorrect( this IObjectWithDimensions objectWithDimensions )
	{
		return !objectWithDimensions.Depth.NegativeOrZero() && !objectWithDimensions.Width.NegativeOrZero() && !( objectWithDimensions.Height.NegativeOrZero() );
	}
}

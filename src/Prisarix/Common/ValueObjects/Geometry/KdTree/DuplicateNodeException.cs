/*
 * Signals that an added position already exists in a tree set to Error.
 */
using System;

namespace Prisarix.Common.ValueObjects.Geometry.KdTree;

public sealed class DuplicateNodeException : Exception
{
    internal DuplicateNodeException() : base("Cannot Add Node With Duplicate Coordinates")
    {
    }
}

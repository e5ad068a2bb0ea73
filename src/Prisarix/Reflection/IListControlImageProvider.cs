/*
 * Declares an image selector for list controls, typed as Enum.
 */
using System;

using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Reflection
{
    public interface IListControlImageProvider
    {
        Enum Image { get; }
    }
}

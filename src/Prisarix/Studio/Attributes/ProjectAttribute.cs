/*
 * Class attribute for project types, with FileExt set to "csp" by default.
 */
using System;

namespace Prisarix.Studio.Attributes;

[AttributeUsage(AttributeTargets.Class)]
public class ProjectAttribute : ItemIconedAttribute
{
    public ProjectAttribute() => FileExt = new[] {"csp"};
}

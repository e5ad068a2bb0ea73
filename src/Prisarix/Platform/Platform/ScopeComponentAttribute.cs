/*
 * Base of scope attributes; the derived attribute's type becomes the scope tag.
 */
using System;

namespace Prisarix.Platform.Platform
{
    public abstract class ScopeComponentAttribute : Attribute
    {
    }
}

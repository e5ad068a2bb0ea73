/*
 * Declares a sealed attribute with no members, usable only as a marker.
 */
using System;

namespace Prisarix.Platform.Licensing;

public sealed class FullLicenseCommandAttribute : Attribute
{
}

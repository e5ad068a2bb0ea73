/*
 * Marker attribute with no members; only its presence on a target matters.
 */
using System;

namespace Prisarix.CAE
{
    public sealed class NotShowTreeInUppAttribute : Attribute
    {
    }
}

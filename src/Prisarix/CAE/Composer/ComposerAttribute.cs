/*
 * Attribute deriving from TypeRegistrarAttribute, with no members of its own.
 */
using Prisarix.Platform.Platform;

namespace Prisarix.CAE.Composer;

public class ComposerAttribute : TypeRegistrarAttribute
{
}

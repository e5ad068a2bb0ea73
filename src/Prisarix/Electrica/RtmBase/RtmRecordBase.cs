/*
 * Empty base type shared by the tree's record items.
 */
using Prisarix.Studio.Tree;

namespace Prisarix.Electrica.RtmBase;

public class RtmRecordBase : ItemComposite
{
}

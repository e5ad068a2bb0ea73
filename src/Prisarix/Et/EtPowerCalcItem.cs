/*
 * Tree composite item that always reports itself as visible.
 */
namespace Prisarix.Et {
    using Prisarix.Reflection;

    public class EtPowerCalcItem : Prisarix.Studio.Tree.ItemComposite {
        public override bool IsVisible => true;
    }
}

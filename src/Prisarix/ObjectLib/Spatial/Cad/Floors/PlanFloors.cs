/*
 * Resolves the floor shown on a paper by finding, inside a product read, the plan bound to that
 * paper.
 */
namespace Prisarix.ObjectLib.Spatial.Cad.Floors;

using Prisarix.ObjectLib.Spatial.Plans;
using Prisarix.ObjectLib.Spatial.Product;
using Prisarix.Utils;

[Component]
public sealed class PlanFloors : IPlanFloors
{
    private readonly ISpatialProduct _product;

    public PlanFloors(ISpatialProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product);

        _product = product;
    }

    public PlanFloor? Of(int paperId) =>
        _product.Read(
            model =>
            {
                var plan = model.Plans.OfPaper(paperId);
                // A paper without a plan gives null, so callers must allow for no floor.
                if (plan is null)
                    return null;

                return PlanFloor.Of(model, plan);
            }, null);
}

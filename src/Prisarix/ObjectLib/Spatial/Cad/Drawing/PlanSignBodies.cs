/*
 * Reattaches a sign's body by reading the spatial model for the sign's paper plan, place and
 * placeable. It builds the body through PlanContent with the plan's transform and accepts it only
 * when its canon matches the one stored on the sign.
 */
namespace Prisarix.ObjectLib.Spatial.Cad.Drawing;

using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Plans;
using Prisarix.ObjectLib.Spatial.Product;
using Prisarix.Common.Guard;
using Prisarix.Utils;

[Component]
public sealed class PlanSignBodies : IPlanSignBodies
{
    private readonly ISpatialProduct _product;

    public PlanSignBodies(ISpatialProduct product)
    {
        ThrowIf.Argument.IsNull(product, nameof(product));
        _product = product;
    }

    public bool Restore(PlanSignNode sign)
    {
        ThrowIf.Argument.IsNull(sign, nameof(sign));

        var body = _product.Read(model => BodyOf(model, sign), null);

        // A missing body or a different canon leaves the sign unchanged and returns false.
        var present = body != null && body.Canon == sign.BodyCanon;
        if (present)
        {
            PlanSignBody.Put(sign, body);
        }

        return present;
    }

    private static PlanBody? BodyOf(SpatialModel model, PlanSignNode sign)
    {
        var key = sign.Key;
        var plan = model.Plans.OfPaper(sign.AcId.paperId);
        // Each lookup runs only if the previous one found something; any miss yields null.
        var place = plan == null ? null : model.Places.Of(key);
        var placeable = place == null ? null : model.Placeables.Of(key);
        return placeable == null || place == null
            ? null
            : PlanContent.BodyOf(placeable, place, PlanTransform.Of(plan));
    }
}

/*
 * Copies a plan body onto a sign as its canon and view parts built at zero elevation, or sets an
 * empty canon and empty parts when the body is null.
 */
namespace Prisarix.ObjectLib.Spatial.Cad.Drawing;

using Prisarix.Acad;
using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Plans;
using Prisarix.Common.Guard;
using System.Collections.Immutable;

internal static class PlanSignBody
{
    public static void Put(PlanSignNode sign, PlanBody? body)
    {
        ThrowIf.Argument.IsNull(sign, nameof(sign));

        sign.BodyCanon = body?.Canon ?? string.Empty;
        sign.Parts = body == null
            ? ImmutableArray<IViewPart>.Empty
            : body.Shape.Accept(new PlanBodyParts(0));
    }
}

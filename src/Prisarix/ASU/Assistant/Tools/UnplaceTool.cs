/*
 * Takes placeables back out of the spatial places. PlaceableNames.Chosen picks them from the
 * model's items by the given names or element. Each placeable that the places actually release is
 * reported by its label.
 */
using System.Collections.Immutable;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Spatial;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Common.Guard;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>
/// Puts the named, or the chosen element's, objects back on the unplaced list.
/// </summary>
public static class UnplaceTool
{
    public static UnplaceResult Run(AssistantContext context, UnplaceArgs args)
    {
        ThrowIf.Argument.IsNull(context, nameof(context));
        ThrowIf.Argument.IsNull(args, nameof(args));

        var model = context.Model;
        var names = ImmutableArray.CreateBuilder<string>();
        foreach (var placeable in PlaceableNames.Chosen(model, args.Names, args.Element, model.Placeables.Items))
        {
            // A false answer leaves the placeable out of the result, so the reply lists only what
            // changed.
            if (model.Spatial.Places.Unplace(placeable.Key))
                names.Add(placeable.Label);
        }
        return new UnplaceResult(names.ToImmutable());
    }
}

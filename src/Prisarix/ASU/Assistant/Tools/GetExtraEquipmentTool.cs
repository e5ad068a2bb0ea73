/*
 * Reads the extra equipment recorded in the specification document that belongs to the given
 * element. It returns the document's name with a view of each item.
 */
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Assistant.Tools
{
    /// <summary>The extra equipment of one specification.</summary>
    public static class GetExtraEquipmentTool
    {
        public static GetExtraEquipmentResult Run(
            AssistantContext context,
            ISpecificationExtras? extras,
            GetExtraEquipmentArgs args)
        {
            Guard.ThrowIf.Argument.IsNull(context, nameof(context));
            // Extras must be supplied, unlike the optional routes or plans of the other tools. A
            // null value fails at once, before any document is looked up.
            Guard.ThrowIf.Argument.IsNull(extras, nameof(extras));
            Guard.ThrowIf.Argument.IsNull(args, nameof(args));

            // The element text selects which specification document is read.
            SpecificationDocument v_Document = SpecificationDocuments.Find(
                extras!, context.Model, args.Element);

            ImmutableArray<ExtraEquipmentView> v_Items = extras!.Read(v_Document).Select(b_Item => b_Item.View())
                .ToImmutableArray();

            return new GetExtraEquipmentResult(v_Document.Name, v_Items);
        }
    }
}

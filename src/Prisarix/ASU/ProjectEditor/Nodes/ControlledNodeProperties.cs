/*
 * Property-grid view of a controlled node instance that adds a cabinet field to the inherited node
 * properties. The field reads and writes through a NodeCabinet built for controllers from the same
 * model, node and dialogs. The list of positions from that helper is exposed as the cabinet
 * choices.
 */
using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Reflection;

namespace Prisarix.ASU.ProjectEditor.Nodes
{
    public sealed class ControlledNodeProperties : NodeInstanceProperties, INodeCabinetProperties
    {
        private readonly NodeCabinet _cabinet;

        public ControlledNodeProperties(
            AsuProjectModel model,
            DbAsuNodeInstance node,
            ICableDialogs dialogs)
            : base(model, node, dialogs)
        {
            // NodeCabinet.ForControllers below depends on all three arguments.
            Guard.ThrowIf.Argument.IsNull(model);
            Guard.ThrowIf.Argument.IsNull(node);
            Guard.ThrowIf.Argument.IsNull(dialogs);

            _cabinet = NodeCabinet.ForControllers(model, node, dialogs);
        }

        [PropertyOrder(4)]
        [Property(Text = AsuDbLocalizationDictionary.КонтроллерВШкафу,
            TypeConverter = typeof(NodeCabinetConverter))]
        public System.String Cabinet
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get => _cabinet.Position;

            set
            {
                Guard.ThrowIf.Argument.IsNull(value);

                // The NodeCabinet performs the move, and the getter then reports its Position.
                _cabinet.MoveTo(value);
            }
        }

        public ImmutableArray<System.String> CabinetChoices => _cabinet.Choices;
    }
}

/*
 * Quad-menu command that runs the attribute action on a single node. Support builds a new
 * AttributeCommandSupportChecker on each call and returns its result. Invoke builds a new
 * AttributeCommandAction from the four services captured by the constructor and runs it on the
 * first selected object, provided that object is an IAcadNode. The services are stored once and
 * shared by every action this instance creates.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.CAE.Module;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using static Prisarix.Guard.ThrowIf;

namespace Prisarix.CAE.Quad_commands
{
    [CommonPrisarixCommandsQuadGroup]
    public sealed class AttributeQuadCommand : IQuadMenuCommand
    {
        private readonly INoteLayerService _noteLayerService;
        private readonly IPropertyGridService _propertyGridService;
        private readonly IAcadObjectOpenService _acadObjectOpenService;
        private readonly IWoAttributeManager _woAttributeManager;

        public AttributeQuadCommand(
            INoteLayerService noteLayerService,
            IPropertyGridService propertyGridService,
            IAcadObjectOpenService acadObjectOpenService,
            IWoAttributeManager woAttributeManager)
        {
            // All four dependencies are checked with Argument.IsNull before any field is assigned.
            Argument.IsNull(noteLayerService, nameof(noteLayerService));
            Argument.IsNull(propertyGridService, nameof(propertyGridService));
            Argument.IsNull(acadObjectOpenService, nameof(acadObjectOpenService));
            Argument.IsNull(woAttributeManager, nameof(woAttributeManager));

            _noteLayerService = noteLayerService;
            _propertyGridService = propertyGridService;
            _acadObjectOpenService = acadObjectOpenService;
            _woAttributeManager = woAttributeManager;
        }


        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            var checker = new CAE.CadContextMenu.Attribute.AttributeCommandSupportChecker();
            return checker.Support(objects);
        }

        public void Invoke(ReadOnlyCollection<IAcadObject> objects)
        {
            Argument.IsNull(objects, nameof(objects));

            // An empty selection, or a first object that is not an IAcadNode, ends the call
            // without action. Any further objects are ignored.
            if (objects.IsEmpty())
                return;
            
            if (!(objects[0] is IAcadNode node))
                return;

            // A new action is made for each invocation, and it shares the services held by this
            // command.
            var action = new CAE.CadContextMenu.Attribute.AttributeCommandAction(_noteLayerService, _propertyGridService, _acadObjectOpenService, _woAttributeManager);
            action.Invoke(node);
        }

        public string Name => "CW_QUAD_ATTRIBUTE";

        public string Label => PlatformLocalizationDictionary.CadContextMenu_Quad_Attribute.GetLocalizedString();

        public bool SupportMultipleObjects => false;
    }
}

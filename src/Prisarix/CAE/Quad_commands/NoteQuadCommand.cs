/*
 * Quad-menu command that runs the note action on a single node. The constructor checks and stores
 * four services. Support asks a new NoteCommandSupportChecker. Invoke creates a NoteCommandAction
 * from the stored services and runs it on the first selected object when that object is an
 * IAcadNode.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.CAE.Module;
using Prisarix.Platform.Localization;
using static Prisarix.Guard.ThrowIf;

namespace Prisarix.CAE.Quad_commands
{
    [CommonPrisarixCommandsQuadGroup]
    public sealed class NoteQuadCommand : IQuadMenuCommand
    {
        private readonly INoteLayerService _noteLayerService;
        private readonly IPropertyGridService _propertyGridService;
        private readonly IAcadObjectOpenService _acadObjectOpenService;
        private readonly IWoAttributeManager _woAttributeManager;

        public NoteQuadCommand(
            INoteLayerService noteLayerService,
            IPropertyGridService propertyGridService,
            IAcadObjectOpenService acadObjectOpenService,
            IWoAttributeManager woAttributeManager)
        {
            // Every dependency is checked with Argument.IsNull before any field is assigned.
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
            var checker = new CAE.CadContextMenu.Note.NoteCommandSupportChecker();
            return checker.Support(objects);
        }

        public void Invoke(ReadOnlyCollection<IAcadObject> objects)
        {
            // The selection must be non-empty, since First throws otherwise. A first object that
            // is not an IAcadNode ends the call without action, and later objects are ignored.
            if (objects.First() is not IAcadNode node)
                return;

            // A new action is made on each call, and it shares this command's services.
            var action = new CAE.CadContextMenu.Note.NoteCommandAction(_noteLayerService, _propertyGridService, _acadObjectOpenService, _woAttributeManager);
            action.Invoke(node);
        }

        public string Name => "CW_QUAD_NOTE";

        public string Label => PlatformLocalizationDictionary.Standart_CadMenu_VertexMenu_NotePoint.GetLocalizedString();

        public bool SupportMultipleObjects => false;
    }
}

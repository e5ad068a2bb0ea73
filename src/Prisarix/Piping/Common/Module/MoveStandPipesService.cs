/*
 * Opens the floor contour for a GlobalId from a newly loaded net and shows the stand pipe movement
 * form for it, owned through the dialog stack. If the id does not open as a TbFloorContour, no
 * form is shown.
 */
using Prisarix;
using Prisarix.Acad;
using Prisarix.Platform.FormExtension;


// ReSharper disable once CheckNamespace
namespace Prisarix.Piping.Common.Module
{
    [Prisarix.Utils.Component]
    public sealed class MoveStandPipesService : IMoveStandPipesService
    {
        private readonly Prisarix.Platform.FormExtension.IDialogStack _dialogStack;
        private readonly Prisarix.Acad.Net.IAcadNetFactory _netFactory;

        public MoveStandPipesService(Prisarix.Platform.FormExtension.IDialogStack dialogStack, Prisarix.Acad.Net.IAcadNetFactory netFactory)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
            _dialogStack = dialogStack;
            _netFactory = netFactory;
        }


        public void MoveStandPipes(GlobalId id)
        {
            var net = _netFactory.NewNet();
            // The net is loaded before OpenObject so the id can be resolved against its contents.
            net.Load();

            var floorContour = net.OpenObject(id) as Prisarix.Piping.Common.Base.TbFloorContour;
            if (floorContour == null) return;

            var form = new Forms.StandPipeMovementForm {
                FloorContour = floorContour
            };

            // The form receives the opened contour before it is shown.
            form.ShowDialogOnOwner(_dialogStack);
        }
    }
}

/*
 * Quad-menu command that takes its selection check and single-object setting from
 * BaseContourQuadCommand and, when invoked, passes the AcId of the first selected object to
 * ContourService.AddVertexToContour.
 */
using System.Collections.ObjectModel;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.CAE.CadContextMenu.VertexToContourCommands;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Quad_commands
{
    [CommonPrisarixCommandsQuadGroup]
    internal sealed class AddVertexToContourQuadCommand : BaseContourQuadCommand
    {
        public AddVertexToContourQuadCommand(ICaeContourService contourService)
            : base(contourService)
        {
        }


        [UsedImplicitly(ImplicitUseKindFlags.Assign)]
        public override void Invoke(ReadOnlyCollection<IAcadObject> objects)
        {
            // The collection must hold at least one object, because First throws on an empty one.
            // Only the first object's id is used.
            ContourService.AddVertexToContour(objects.First().AcId);
        }

        public override string Name => "CW_CONTOUR_ADD_POINT";

        public override string Label => PlatformLocalizationDictionary.Standart_УровеньКвадратногоМеню_КаркасДобавитьТочку.GetLocalizedString();
    }
}

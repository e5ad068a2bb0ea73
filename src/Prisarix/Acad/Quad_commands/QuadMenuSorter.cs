/*
 * Orders quad menu commands through the shared sorter base. The base is given an XML file in the
 * menu path, with a Commands root and one Command element per entry.
 */
using Prisarix.Acad.CadContextMenu;
using static Prisarix.OS;
using Prisarix.Utils;

namespace Prisarix.Acad.Quad_commands
{
    [Component]
    public sealed class QuadMenuSorter : SorterBase<IQuadMenuCommand>, IQuadMenuSorter
    {
        private readonly IGlobVarsService _globVarsService;

        public QuadMenuSorter(IGlobVarsService globVarsService)
        {
            Guard.ThrowIf.Argument.IsNull(globVarsService, nameof(globVarsService));

            _globVarsService = globVarsService;
        }

        protected override string RootXmlElementName => "Commands";

        protected override string XmlElementName => "Command";

        /// <summary>
        /// The path is built on each access, so a changed menu path takes effect without recreating
        /// the sorter.
        /// </summary>
        protected override string FilePath => PathCombiner.Combine(_globVarsService.MenuPath, "cwquadmenuorder.xml");
    }
}

/*
 * Shared base for the contour vertex quad commands. It keeps the ICaeContourService for subclasses
 * and answers Support with a new VertexCommandsSupportChecker on each call. It fixes
 * SupportMultipleObjects to false and leaves Invoke, Name and Label to each subclass.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.CAE.CadContextMenu.VertexToContourCommands;

namespace Prisarix.CAE.Quad_commands
{
    internal abstract class BaseContourQuadCommand : IQuadMenuCommand
    {
        protected readonly ICaeContourService ContourService;

        protected BaseContourQuadCommand(ICaeContourService contourService)
        {
            ContourService = contourService;
        }


        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            var checker = new VertexCommandsSupportChecker();
            return checker.Support(objects);
        }

        public abstract void Invoke(ReadOnlyCollection<IAcadObject> objects);

        public abstract string Name { get; }

        public abstract string Label { get; }

        public bool SupportMultipleObjects => false;
    }
}

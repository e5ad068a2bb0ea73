/*
 * Wraps Revit's ExternalCommandData for an inner command. The constructor builds the document,
 * selection, application and UI-document wrappers once and keeps the service provider, and nothing
 * is reassigned afterwards.
 */
using Autodesk.Revit.UI;
using Prisarix.Common.Guard;
using Prisarix.RBim.RPlatform.Application;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RPlatform.Realization.Extensions;

namespace Prisarix.RPlatform.Realization.General
{
    sealed class CommandData : ICommandData
    {
        public CommandData(ExternalCommandData revitCommandData, IRevitServices revitServices)
        {
            // Both arguments are checked before any wrapper is created.
            ThrowIf.Argument.IsNull(revitCommandData, nameof(revitCommandData));
            ThrowIf.Argument.IsNull(revitServices, nameof(revitServices));
            this.Document = new RevitDocument(revitCommandData.Document());
            // Picker takes Document, so Document must be assigned first. The cast holds because
            // Document was just set to a RevitDocument.
            this.Picker = new Selection(revitCommandData.UIDocument().Selection,(RevitDocument) this.Document);
            this.Application = new RevitApplication( revitCommandData.Application());
            this.UIDocument = new RevitUIDocument(revitCommandData.UIDocument());
            this.RevitServices = revitServices;
        }

        public IRevitUIDocument UIDocument { get; }

        public IRevitDocument Document { get; }

        public IRevitApplication Application { get; }

        public ISelection Picker { get; }

        public IRevitServices RevitServices { get; }
    }
}

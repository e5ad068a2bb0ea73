/*
 * Creates new fiders with their standard child ports and the project earthing mode, and registers
 * itself so that CaeFider can reach it. It also serves the composer as a child creator, which
 * builds a fider the same way.
 */
#region Using Directives

using System;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Composer;
using Prisarix.CAE.Model.BoM;
using Prisarix.ModuleBase;
using Prisarix.SCS;
using Prisarix.Utils;

#endregion

namespace Prisarix.Electrica
{
    [Component]
    public sealed class FiderCreator : CwComponent, IFiderCreator, IComposeChildCreator
    {
        private readonly IElEarthingService _elEarthingService;

        public FiderCreator(IElEarthingService elEarthingService)
        {
            // The earthing service is required because every new fider takes its mode from it.
            Guard.ThrowIf.Argument.IsNull(elEarthingService, "elEarthingService");
            _elEarthingService = elEarthingService;
            FiderType = typeof(CaeFider);
        }

        public override void Initialize()
        {
            // Publishes this instance through a static on CaeFider; that static does not point
            // here until Initialize runs.
            CaeFider.FiderCreatorService = this;
        }

        /// <summary>
        /// Type handed to the factory, CaeFider by default; the result is cast to CaeFider.
        /// </summary>
        public Type FiderType { get; set; }

        public CaeFider CreateNewFider(IAcadNet net, int paperId)
        {
            var newFider = net.ObjectFactory.CreateDo(FiderType, paperId) as CaeFider;

            // The children are a fider slave, a section slave, a cable out and a cable slave, the
            // same set a consumer section receives.
            var fiderSlave = net.ObjectFactory.CreateDo<ElFiderSlave>(paperId);
            newFider.AddChild(fiderSlave);
            var elSectionSlave = net.ObjectFactory.CreateDo<ElSectionSlave>(paperId);
            newFider.AddChild(elSectionSlave);
            var scsCableOut = net.ObjectFactory.CreateDo<ScsCableOut>(paperId);
            newFider.AddChild(scsCableOut);
            var scsCableSlave = net.ObjectFactory.CreateDo<ScsCableSlave>(paperId);
            newFider.AddChild(scsCableSlave);
            // The enum value is copied at creation, so later project-mode changes do not reach
            // this fider through this line.
            newFider.EarthingMode = _elEarthingService.ProjectModeEarth;
            return newFider;
        }

        IAcadObject IComposeChildCreator.CreateChild(IAcadNet net, int paperId)
        {
            return CreateNewFider(net, paperId);
        }
    }
}

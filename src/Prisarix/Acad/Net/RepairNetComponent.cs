/*
 * Repairs errors recorded in a net's model. Objects with null children are removed by deleting
 * their main owners, paper by paper. Ugo data errors open the ugo file wizard, then reload the ugo
 * list for each error whose paper can be shown.
 */
using Prisarix.Acad.Cad;
using Prisarix.Acad.Impl;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Objects;
using Prisarix.Cad.Impl;
using Prisarix.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Acad.Net
{
	[Component]
    public sealed class RepairNetComponent : IRepairNetComponent
    {
        private readonly IAcadDBSetter _acadDBSetter;
        private readonly IWoFactory _acadServicesWoFactory;
        private readonly IAcadWoLinker _acadServicesLinkService;
        private readonly IUgoBaseComponent _ugoBaseComponent;
        private readonly IUgoFileService _ugoFileService;
        private readonly IEngProjectService _engProjectService;
        public RepairNetComponent(IAcadDBSetter acadDBSetter,
            IWoFactory acadServicesWoFactory,
            IAcadWoLinker acadServicesLinkService,
            IUgoBaseComponent ugoBaseComponent,
            IEngProjectService engProjectService,
            IUgoFileService ugoFileService)
        {
            Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
            Guard.ThrowIf.Argument.IsNull(acadServicesWoFactory, nameof(acadServicesWoFactory));
            Guard.ThrowIf.Argument.IsNull(acadServicesLinkService, nameof(acadServicesLinkService));
            Guard.ThrowIf.Argument.IsNull(ugoBaseComponent, nameof(ugoBaseComponent));
            Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
            Guard.ThrowIf.Argument.IsNull(ugoFileService, nameof(ugoFileService));
            _acadDBSetter = acadDBSetter;
            _acadServicesWoFactory = acadServicesWoFactory;
            _acadServicesLinkService = acadServicesLinkService;
            _ugoBaseComponent = ugoBaseComponent;
            _engProjectService = engProjectService;
            _ugoFileService = ugoFileService;
        }

        public void RepairNetErrors(IAcadNet net)
        {
            // The main owner is removed, not the object that carries the error; the sequence is
            // lazy and is evaluated inside RemoveObjects.
            var objsWithNullChilds = net.ModelErrors.GetErrors<NullChildError>().Select(err => err.Obj.MainOwner);
            RemoveObjects(objsWithNullChilds);

            var ugoDataErrors = net.ModelErrors.GetErrors<UgoDataError>();
            string currentPaper = string.Empty;
            // The wizard is shown once, before the loop, and only when there is at least one ugo
            // data error.
            if (ugoDataErrors.Any())
                _ugoFileService.ShowWizard();
            foreach (var err in ugoDataErrors)
            {
                string planName = err.Plan;
                // The paper name comes back through the out parameter, from the paper id of the
                // object with the error.
                _engProjectService.GetPaperName(err.Obj.AcId.paperId, out planName);
                // The ugo list is reloaded only when ShowPaper returns Ok for that paper.
                if (currentPaper != planName && CadWindowHelper.ShowPaper(_engProjectService, planName) == ErrCode.Ok)
                {
                    _ugoBaseComponent.ReloadUgo(_ugoBaseComponent.UgoList);
                }
            }
        }

        /// <summary>
        /// Each paper's database is set once and restored when the setter is disposed. One wrapper
        /// deletes all of that paper's objects, and the linker is told the command ended before the
        /// next paper. For objects on papers 1, 1 and 2, paper 1 gets two deletes, then paper 2
        /// gets one.
        /// </summary>
        private void RemoveObjects(IEnumerable<IAcadObject> acadObjects)
        {
            var objsGroupedByPaperId = acadObjects.GroupBy(acadObj => acadObj.AcId.paperId);
            foreach (var paperObjs in objsGroupedByPaperId)
            {
                using (new DisposableDataBaseSetter(paperObjs.Key, _acadDBSetter))
                {
                    using (var wo = _acadServicesWoFactory.NewWsWoWrapper())
                    {

                        foreach (var acadObj in paperObjs)
                        {
                            wo.WorkWith(acadObj.AcId);
                            wo.Delete();
                        }
                    }
                    _acadServicesLinkService.CommandEnded();
                }
            }
        }
    }
}

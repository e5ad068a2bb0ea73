/*
 * Places a twin riser in one step: the spacing between its two pipes is the default from the
 * heating settings, and the twin stand-pipe service creates the object at once. If the service
 * returns null, the command stops with nothing else done. Otherwise the new object's view is
 * refreshed only when the object factory is not set to show property pages on creation, and the
 * property page service is then called with the new node in either case.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.Module;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.Pipes;
using System.Collections.Generic;

namespace Prisarix.Heating.AddIn.CadCommand
{
    [CadCommand()]
    public sealed class AddTwinStandPipe : ICadCommand
    {
        private readonly IHtSettingService _htSettingService;
        private readonly IHtTwinStandPipeService _htTwinStandPipeService;
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly IAcadObjectOpenService _acadObjectOpenService;
        private readonly IShowPropertyPageService _showPropertyPageService;

        public AddTwinStandPipe(IHtSettingService htSettingService, IHtTwinStandPipeService htTwinStandPipeService, IWoObjectFactory woObjectFactory, IAcadObjectOpenService acadObjectOpenService, IShowPropertyPageService showPropertyPageService)
        {
            Guard.ThrowIf.Argument.IsNull(htSettingService, nameof(htSettingService));
            Guard.ThrowIf.Argument.IsNull(htTwinStandPipeService, nameof(htTwinStandPipeService));
            Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
            Guard.ThrowIf.Argument.IsNull(acadObjectOpenService, nameof(acadObjectOpenService));
            Guard.ThrowIf.Argument.IsNull(showPropertyPageService, nameof(showPropertyPageService));
            _htSettingService = htSettingService;
            _htTwinStandPipeService = htTwinStandPipeService;
            _woObjectFactory = woObjectFactory;
            _acadObjectOpenService = acadObjectOpenService;
            _showPropertyPageService = showPropertyPageService;
        }

        public string Group => "CWP_HT_TOOLBAR_CMDS";
        public string Name => "HT_ADD_TWIN_POST";
        public CadCommandTypeEnum Type => CadCommandTypeEnum.ACAD_CMD;

        public void Invoke()
        {
            var settings = _htSettingService.Settings;
            var twinRiser = _htTwinStandPipeService.CreateTwinStandPipeInstant(settings.DefaultDistanceBetweenPipe);
            // A null result means no twin riser exists to refresh or show, so returning here keeps
            // the later steps from receiving null.
            if (twinRiser == null)
                return;

            if (!_woObjectFactory.IsShowPropPageOnCreate)
            {
                // The null-conditional call skips the refresh when the object cannot be opened as
                // an IObjectView, so that case throws nothing.
                _acadObjectOpenService.OpenObject<IObjectView>(twinRiser.AcId)?.UpdateView(false);
            }

            // The page service takes a list, so the single new node is wrapped in a one-element
            // list.
            var acadNode = new List<IAcadNode> { twinRiser };
            _showPropertyPageService.ShowPropPages(acadNode);

        }
    }
}

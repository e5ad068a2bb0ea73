using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net;
using Prisarix.Acad.VerticalStructures.GUI;
using Prisarix.CAE;
using Prisarix.Platform.FormExtension;
using Prisarix.Studio.Solution;
using Prisarix.Utils;

namespace Prisarix.Acad.VerticalStructures
{
    /// <summary>
    /// The vertical structures (stands) of the drawing: the wizard that lists them by building, showing a stand's part
    /// on its plan and its properties, the conversion of old far links into stand names, and the products' view wrappers.
    /// </summary>
    [Component]
    public sealed class VerticalStructuresService : IVerticalStructuresService
    {
        private readonly IAcadNetFactory _netFactory;
        private readonly ICadShowOnPlanService _showOnPlanService;
        private readonly IPropertyGridService _propertyGridService;
        private readonly IEngProjectService _engProjectService;
        private readonly IDialogStack _dialogStack;

        public VerticalStructuresService(IAcadNetFactory netFactory, ICadShowOnPlanService showOnPlanService,
                                         IPropertyGridService propertyGridService, IEngProjectService engProjectService,
                                         IDialogStack dialogStack)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(showOnPlanService, nameof(showOnPlanService));
            Guard.ThrowIf.Argument.IsNull(propertyGridService, nameof(propertyGridService));
            Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
            Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));

            _netFactory = netFactory;
            _showOnPlanService = showOnPlanService;
            _propertyGridService = propertyGridService;
            _engProjectService = engProjectService;
            _dialogStack = dialogStack;
        }

        /// <inheritdoc />
        public IVerticalStructureModelObjectViewFactory ModelObjectViewWrapperFactory { get; private set; }

        /// <inheritdoc />
        public void RegisterViewWrapperFactory(IVerticalStructureModelObjectViewFactory factory)
        {
            Guard.ThrowIf.Argument.IsNull(factory, nameof(factory));
            ModelObjectViewWrapperFactory = factory;
        }

        /// <summary>
        /// Loads the drawing's net and shows its stands, by building, in the wizard.
        /// </summary>
        public void ShowVerticalStucturesModelWizard()
        {
            IAcadNet net = _netFactory.NewNet();
            net.Load();
            new VerticalStructuresWizard(net).ShowDialogOnOwner(_dialogStack);
        }

        /// <summary>
        /// Closes the wizard and shows the stand's one part selected on its plan, in front.
        /// </summary>
        public void ShowSinglePartOnPlan(VerticalStructuresModelObject selectedItem, VerticalStructuresWizard verticalStructuresWizard)
        {
            Guard.ThrowIf.Argument.IsNull(selectedItem, nameof(selectedItem));

            verticalStructuresWizard?.Close();
            _showOnPlanService.ShowObject(selectedItem.FirstPart.AcId,
                new ShowObjectSettings { ZoomScale = 0.5, Select = true, WaitUserInput = false });
            _engProjectService.ActivateCadWindow();
        }

        /// <summary>
        /// Shows the properties of all the stand's parts together.
        /// </summary>
        public void ShowStandProperties(VerticalStructuresModelObject verticalStructure)
        {
            Guard.ThrowIf.Argument.IsNull(verticalStructure, nameof(verticalStructure));

            _propertyGridService.ShowPropertyGrid(verticalStructure.Parts.Cast<IAcadObject>().ToList());
        }

        /// <summary>
        /// Converts the far links between the parts of a stand (the old way of joining them) into one stand name for
        /// the parts, in the project's drawing.
        /// </summary>
        public void ConvertProject(IProject project)
        {
            Guard.ThrowIf.Argument.IsNull(project, nameof(project));

            IAcadNet net = _netFactory.NewNet();
            net.Load();
#pragma warning disable CS0612 // the far links are obsolete: this converts them
            ((IFarLinksConverter)new FarLinksConverter()).ConvertProject(project, net);
#pragma warning restore CS0612
        }
    }
}

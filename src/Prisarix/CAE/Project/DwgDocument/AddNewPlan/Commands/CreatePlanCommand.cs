/*
 * Validates a plan data provider that arrives as the command parameter, then creates a plan from
 * it. CanExecute checks both scales, the plan name and the template through the injected
 * validation services. Execute parses the two scale strings, asks the plan creator for a new plan
 * and makes that plan the studio's active item. Invalidate raises CanExecuteChanged so that bound
 * UI queries CanExecute again after the provider's data changes.
 */
using System;
using System.Globalization;
using Prisarix.CAE.Project.DwgDocument.AddNewPlan.Interfaces;
using Prisarix.Utils;

namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.Commands
{
    [Component]
    internal sealed class CreatePlanCommand : ICreatePlanCommand
    {
        private readonly IPlanCreator _planCreator;

        private readonly IScaleValidationService _scaleValidationService;

        private readonly IPlanNameValidationService _planNameValidationService;

        private readonly ICaeApplication _application;

        private readonly ITemplateValidationService _templateValidationService;
        
        public CreatePlanCommand(
            IPlanCreator planCreator, 
            IScaleValidationService scaleValidationService, 
            ITemplateValidationService templateValidationService, 
            IPlanNameValidationService planNameValidationService,
            ICaeApplication application)
        {
            Guard.ThrowIf.Argument.IsNull(application, nameof(application));
            Guard.ThrowIf.Argument.IsNull(planCreator, nameof(planCreator));
            Guard.ThrowIf.Argument.IsNull(scaleValidationService, nameof(scaleValidationService));
            Guard.ThrowIf.Argument.IsNull(planNameValidationService, nameof(planNameValidationService));
            Guard.ThrowIf.Argument.IsNull(templateValidationService, nameof(templateValidationService));
            
            _planCreator = planCreator;
            _scaleValidationService = scaleValidationService;
            _templateValidationService = templateValidationService;
            _planNameValidationService = planNameValidationService;
            _application = application;
        }

        /// <inheritdoc />
        public bool CanExecute(object parameter)
        {
            Guard.ThrowIf.Argument.IsNull(parameter, nameof(parameter));
            
            // The parameter must be an IPlanDataProvider; any other type makes this cast throw
            // InvalidCastException.
            var dataProvider = (IPlanDataProvider)parameter;
            // The checks short-circuit in order, so an invalid paper scale skips the remaining
            // validators.
            return _scaleValidationService.IsScaleValid(dataProvider.PaperScale) &&
                   _scaleValidationService.IsScaleValid(dataProvider.AcadScale) &&
                   _planNameValidationService.IsPlanNameValid(dataProvider.PlanName) &&
                   _templateValidationService.IsTemplateValid(dataProvider.PlanTemplate);
        }

        /// <inheritdoc />
        public void Execute(object parameter)
        {
            Guard.ThrowIf.Argument.IsNull(parameter, nameof(parameter));

            var dataProvider = (IPlanDataProvider)parameter;
            // Parsing uses the invariant culture, so "0.5" is read with a dot as the decimal
            // separator whatever the user's locale. A string that double.Parse rejects throws
            // FormatException here, because Execute does not run the validators itself.
            double acadScale = double.Parse(dataProvider.AcadScale, CultureInfo.InvariantCulture);
            double paperScale = double.Parse(dataProvider.PaperScale, CultureInfo.InvariantCulture);
            var plan = _planCreator.CreatePlan(dataProvider.PlanName, dataProvider.PlanTemplate, acadScale, paperScale);
            // Setting ActiveItem switches the studio to the newly created plan.
            _application.Studio.ActiveItem = plan;
        }

        /// <inheritdoc />
        public event EventHandler CanExecuteChanged;
        
        /// <inheritdoc />
        public void Invalidate()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

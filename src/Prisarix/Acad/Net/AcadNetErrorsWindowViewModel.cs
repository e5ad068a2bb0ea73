/*
 * Binds the net's errors to the errors window, highlights the objects that own them on the plan in
 * red, and passes the whole net to the repair component.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Prisarix.Acad.Module;
using Prisarix.Utils;

namespace Prisarix.Acad.Net
{
	/// <summary>
	/// Представляет модель представления окна ошибок сети
	/// </summary>
	internal sealed class AcadNetErrorsWindowViewModel : INotifyPropertyChanged
	{
		private readonly ICadShowOnPlanService _cadShowOnPlanService;
		private readonly IRepairNetComponent _repairNetComponent;
		private readonly IAcadNet _net;

		public AcadNetErrorsWindowViewModel(IAcadNet net, ICadShowOnPlanService cadShowOnPlanService, IRepairNetComponent repairNetComponent)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
			Guard.ThrowIf.Argument.IsNull(cadShowOnPlanService, nameof(cadShowOnPlanService));
			Guard.ThrowIf.Argument.IsNull(repairNetComponent, nameof(repairNetComponent));
			_cadShowOnPlanService = cadShowOnPlanService;
			_repairNetComponent = repairNetComponent;
			_net = net;
			// The list is filled once, when the model is built, so errors added to the net later
			// do not show until a new window model is made.
			ErrorObjs = new ObservableCollection<AcadNetError>(net.ModelErrors.GetErrors<AcadNetError>());
		}

		public ObservableCollection<AcadNetError> ErrorObjs { get; }

		private AcadNetError _selectedError;

		public AcadNetError SelectedError
		{
			get => _selectedError;
			set 
			{
				_selectedError = value;
				// Raising the event lets controls bound to the selection refresh when it is set
				// from code.
				OnPropertyChanged(nameof(SelectedError));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public void RepairAll()
		{
			// Repairs the whole net, not just the listed errors.
			_repairNetComponent.RepairNetErrors(_net);
		}

		public void ShowAllOnPlan()
		{
			// Each error is mapped to the CAD id of its object's main owner, and all of them are
			// highlighted in red in one call.
			_cadShowOnPlanService.ShowObjects(ErrorObjs.Select(error => error.Obj.MainOwner.AcId).ToList(),
				new ShowObjectSettings { Color = CwColors.Red });
		}

		public void ShowOnPlanCurrent()
		{
			// With no row selected the button does nothing, so a null selection never reaches the
			// plan service.
			if (SelectedError == null)
			{
				return;
			}
			_cadShowOnPlanService.ShowObject(SelectedError.Obj.MainOwner.AcId, new ShowObjectSettings { Color = CwColors.Red });
		}
	}
}

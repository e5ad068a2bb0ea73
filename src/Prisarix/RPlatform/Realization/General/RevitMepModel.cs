/*
 * Wraps an MEPModel and lists its electrical systems as project ElectricalSystem wrappers.
 * ElectricalSystems holds all of the model's systems and AssignedElectricalSystems holds those it
 * is assigned to. SupplyElectricalSystems is the first set minus the second, matched by Id. Each
 * getter reads Revit again and builds new wrappers, and a null set from Revit gives an empty list,
 * not null.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Prisarix.RPlatform.Realization.Types.Electricity;

namespace Prisarix.RPlatform.Realization.General
{
	#region Using Directives

	using Autodesk.Revit.DB;
	using Prisarix.RBim.RPlatform.General;
	using Prisarix.RBim.RPlatform.Types.Electricity;
	using ElectricalSystem = Prisarix.RPlatform.Realization.Types.Electricity.ElectricalSystem;

	#endregion

	/// <summary>
	/// Содержит механические свойства, свойства оборудования трубопровода и воздуховода,
	/// которые совместно используются всеми категориями инженерного оборудования
	/// </summary>
	internal sealed class RevitMepModel : IRevitMepModel
	{
		#region Fields

		private readonly MEPModel _revitMepModel;

		#endregion

		#region Constructors

		internal RevitMepModel(MEPModel revitMepModel)
		{
			Guard.ThrowIf.Argument.IsNull(revitMepModel, nameof(revitMepModel));
			_revitMepModel = revitMepModel;
		}

		#endregion


		#region IRevitMepModel Members

		public IEnumerable<IElectricalSystem> AssignedElectricalSystems
		{
			get
			{
				// ElectricalSystemSet is a non-generic collection, so items are taken as object
				// and cast to Revit's ElectricalSystem one by one.
				ElectricalSystemSet assignedElectricalSystems = _revitMepModel.AssignedElectricalSystems;
				List<IElectricalSystem> es = new List<IElectricalSystem>();
				if (assignedElectricalSystems != null)
				{
					es.AddRange(assignedElectricalSystems.Cast<object>()
						.Select(system => new ElectricalSystem((Autodesk.Revit.DB.Electrical.ElectricalSystem) system)));
				}

				return es;
			}
		}

		/// <summary>
		/// Example: if the model has systems A, B and C and only A is assigned, the result is B and
		/// C. Both getters run once here, but the Where is lazy and runs at enumeration.
		/// </summary>
		public IEnumerable<IElectricalSystem> SupplyElectricalSystems
		{
			get
			{
				var assignedElectricalSystemsIds =
					AssignedElectricalSystems.Select(s => s.Id);
				// Contains scans the assigned ids for each system, and a match depends on how the
				// Id type defines equality.
				return ElectricalSystems.Where(s => !assignedElectricalSystemsIds.Contains(s.Id));
			}
		}

		public IEnumerable<IElectricalSystem> ElectricalSystems
		{
			get
			{
				ElectricalSystemSet assignedElectricalSystems = _revitMepModel.ElectricalSystems;
				List<IElectricalSystem> es = new List<IElectricalSystem>();
				if (assignedElectricalSystems != null)
				{
					es.AddRange(assignedElectricalSystems.Cast<object>()
						.Select(system => new ElectricalSystem((Autodesk.Revit.DB.Electrical.ElectricalSystem) system)));
				}

				return es;
			}
		}

		#endregion
	}
}

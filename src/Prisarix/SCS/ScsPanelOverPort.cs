/*
 * Presents the "over" ports of a switch panel as a single pseudo-port whose slaves are the ScsPort
 * entries in Ports. It persists nothing itself, since Load, Save and SaveMe are empty. Removals
 * are forwarded to the parent panel's IPort.Remove. SetOverPoprts replaces the list only when its
 * contents differ, and then raises both the structure and the change notifications.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.ObjectLib.SCS.Db.Localization;
using AttacherComponent = Prisarix.CAE.AttacherComponent;

namespace Prisarix.SCS
{
	public sealed class ScsPanelOverPort : AcadMasterSlaveObject, IPort, IPortArchitecture, AttacherComponent.IAttacherViewDisableObj
	{
		public List<ScsPort> Ports { get; } = new List<ScsPort>();

		public ScsPanelOverPort(IAcadNet net, ScsSwitchPanel panel)
			: base(net)
		{
			ParentPanel = panel;
		}

		#region ParentPanel

		public ScsSwitchPanel ParentPanel { get; set; }

		#endregion

		#region Save

		public override void Load()
		{
		}

		public override void Save()
		{
		}

		public override void SaveMe()
		{
		}

		#endregion

		#region IPort

		List<IPortSlave> IPort.Slaves
		{
			// Returns a fresh list each time, so callers that modify it do not touch Ports.
			get { return new List<IPortSlave>(Ports.ToArray()); }
		}

		string IPort.GetPortName()
		{
			return ObjectLibScsLocalizationDictionary.OVER_PORT.GetLocalizedString();
		}

		System.Enum IPort.Image
		{
			get { return ObjectLib.SCS.Db.Images.OverPort; }
		}

		/// <summary>
		/// Slaves cannot be added through this port; the call does nothing.
		/// </summary>
		void IPort.AddSlave(List<IAcadMasterSlaveObject> slaveList)
		{
		}

		void IPort.Remove(List<IAcadMasterSlaveObject> objList)
		{
			((IPort)ParentPanel).Remove(objList);
		}

		ConnectHighlightInfo IPort.GetHighlightInfo()
		{
			return new ConnectHighlightInfo();
		}

		string IPort.OutLabel
		{
			get { return TitleName; }
		}

		#endregion

		public override void RemoveAll()
		{
			List<IAcadMasterSlaveObject> objectsToDelete = new List<IAcadMasterSlaveObject>();
			// Copies Ports into a separate list before forwarding, so the list handed to the
			// parent is independent of Ports.
			objectsToDelete.AddRange(Ports.ToArray());
			((IPort)this).Remove(objectsToDelete);
		}

		internal void SetOverPoprts(List<ScsPort> overPorts)
		{
			// Equal data raises no events. For example, passing [a, b] while Ports holds [a, b]
			// does nothing, but passing [b, a] replaces the list.
			if (!IsEqualData(overPorts))
			{
				Ports.Clear();
				Ports.AddRange(overPorts);
				OnObjectDirectStructChanged();
				OnObjectDirectChanged();
			}
		}

		private bool IsEqualData(List<ScsPort> overPorts)
		{
			if (Ports.Count != overPorts.Count)
			{
				return false;
			}
			for (int i = 0; i < Ports.Count; i++)
			{
				// Compares position by position with ScsPort's !=, so the same ports in a
				// different order count as different.
				if (Ports[i] != overPorts[i])
				{
					return false;
				}
			}
			return true;
		}
	}
}

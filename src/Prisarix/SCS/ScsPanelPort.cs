/*
 * Represents a numbered connector slot on a switch panel that holds at most one attached ScsPort.
 * Its display name is rebuilt from the CONNECTOR_BOX format and Number whenever Number or
 * AttachedPort is set. The attached port's name or mark is appended, and the result is mirrored
 * into TitleName. IPort.AddSlave passes a port to the panel only when the slot is in use, empty
 * and its panel sorts manually; Remove is ignored here. ScsPanelPortEtMenuProvider adds menu items
 * that switch IsUsePort and tell the panel.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.Et;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Guard;
using AttacherComponent = Prisarix.CAE.AttacherComponent;

namespace Prisarix.SCS
{
	public sealed class ScsPanelPort : AcadMasterSlaveObject, IPort, IPortArchitecture, IEtPropertyObjectWrp, IEtPortEx, AttacherComponent.IAttacherViewDisableObj
	{
		private bool _isAttached;
		private ScsPort _port;
		/// <summary>
		/// Slots number from 1 by default. _portName holds the plain localized port text until
		/// Number or AttachedPort is set.
		/// </summary>
		private int _number = 1;
		private String _portName = ObjectLibScsLocalizationDictionary.PORT.GetLocalizedString();

		public bool IsUsePort { get; set; } = true;

		public List<ScsPanelToPanelLine> PanelToPanelLines { get; } = new List<ScsPanelToPanelLine>();

		public ScsPanelPort(IAcadNet net, IScsSwitchPanel panel)
			: base(net)
		{
			// Both arguments are checked, and Panel is get-only, so every slot keeps one non-null
			// owning panel for its whole life.
			ThrowIf.Argument.IsNull(net, "net");
			ThrowIf.Argument.IsNull(panel, "panel");

			Panel = panel;
		}

		public override void Load()
		{
		}

		public override void Save()
		{
		}

		public override void SaveMe()
		{
		}

		public ScsPortType PortType
		{
			// Follows the owning panel's port type instead of storing its own.
			get { return Panel.PortType; }
		}

		#region Panel

		public IScsSwitchPanel Panel { get; }

		#endregion

		#region IsAttached

		public bool IsAttached
		{
			get { return _isAttached; }
			set
			{
				// Raises the change notification only when the value actually changes.
				if (_isAttached != value)
				{
					_isAttached = value;
					OnObjectDirectChanged();
				}
			}
		}

		#endregion

		public ScsPort AttachedPort
		{
			get { return _port; }
			set
			{
				// _port is assigned before PortName because the PortName setter reads AttachedPort
				// to build the suffix.
				if (_port != value)
				{
					_port = value;
					PortName = String.Format(ObjectLibScsLocalizationDictionary.CONNECTOR_BOX.GetLocalizedString(), _number.ToString());
					OnObjectDirectChanged();
				}
				else
				{
					// The name is rebuilt even when the same port is assigned again, which
					// refreshes the suffix; only a real change raises OnObjectDirectChanged.
					PortName = String.Format(ObjectLibScsLocalizationDictionary.CONNECTOR_BOX.GetLocalizedString(), _number.ToString());
				}
			}
		}

		#region RemoveAll

		public override void RemoveAll()
		{
			// An empty slot has nothing to remove. Otherwise the attached port's removal is
			// delegated to the panel's IPort.Remove.
			if (AttachedPort == null)
			{
				return;
			}
			((IPort)Panel).Remove(
				new List<IAcadMasterSlaveObject>(new IAcadMasterSlaveObject[] { AttachedPort }));
		}

		#endregion

		#region Number

		public int Number
		{
			get
			{
				return _number;
			}
			set
			{
				// For example, Number = 3 with an attached port named "A" yields the CONNECTOR_BOX
				// text formatted with "3", followed by " [A]".
				_number = value;
				PortName = String.Format(ObjectLibScsLocalizationDictionary.CONNECTOR_BOX.GetLocalizedString(), _number.ToString());
			}
		}

		#endregion

		#region IPort

		List<IPortSlave> IPort.Slaves
		{
			get
			{
				List<IPortSlave> slaves = new List<IPortSlave>();
				if (AttachedPort != null)
				{
					slaves.Add(AttachedPort);
				}
				return slaves;
			}
		}

		string IPort.GetPortName()
		{
			return PortName;
		}

		System.Enum IPort.Image
		{
			get
			{
				// Usage takes precedence over attachment: an unused slot shows the unused image
				// even when _isAttached is true.
				ObjectLib.SCS.Db.Images image;
				if (!IsUsePort)
				{
					image = ObjectLib.SCS.Db.Images.UnusedConnectionBoxImage;
				}
				else if (_isAttached)
				{
					image = ObjectLib.SCS.Db.Images.AttachedConnectionBox;
				}
				else
				{
					image = ObjectLib.SCS.Db.Images.UnattachedConnectionBox;
				}
				return image;
			}
		}

		private bool IsManualAttach
		{
			get
			{
				// Panels that are not ScsSwitchUtpPanel count as auto-sorted, so their slots never
				// accept a manual attach.
				ScsPanelAutoSortEnum sortEnum = ScsPanelAutoSortEnum.AUTO_PANEL_SORT;

				if (Panel is ScsSwitchUtpPanel panel)
				{
					sortEnum = panel.AutoSortValue;
				}

				return sortEnum == ScsPanelAutoSortEnum.MANUAL_SORT;
			}
		}

		void IPort.AddSlave(List<IAcadMasterSlaveObject> slaveList)
		{
			// Each guard silently ignores the drop: an unused slot, anything other than exactly
			// one object, a non-ScsPort object, automatic sorting, or an occupied slot.
			if (!IsUsePort) return;
			if (slaveList.Count != 1) return;
			ScsPort port = slaveList[0] as ScsPort;
			if (port == null) return;

			if (!IsManualAttach) return;

			if (AttachedPort != null)
			{
				return;
			}
			// Only forwards to the panel; this method does not set AttachedPort itself.
			Panel.AddPortSlave(port, this);
		}

		void IPort.Remove(List<IAcadMasterSlaveObject> objList)
		{
			// ignore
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

		#region PortName

		public string PortName
		{
			get { return _portName; }
			set
			{
				_portName = value;
				if (AttachedPort != null)
				{
					// When the attached port's PortName is empty, the suffix falls back to
					// PortMark, giving " [mark]" instead of " []".
					if (AttachedPort.PortName == string.Empty)
						_portName += " [" + AttachedPort.PortMark + "]";
					else
						_portName += " [" + AttachedPort.PortName + "]";
				}
				// TitleName always carries the full name with its suffix, and IPort.OutLabel
				// returns it.
				TitleName = _portName;
			}
		}

		#endregion

		object IEtPropertyObjectWrp.PropertyWrapper
		{
			get
			{
				// Property editing targets the attached port when there is one, and this slot
				// otherwise.
				if (AttachedPort != null)
				{
					return AttachedPort;
				}
				return this;
			}
		}

		bool IEtPortEx.IsShowSlaves
		{
			get 
			{
				return false;
			}
		}
	}

	#region ScsPanelPortEtMenuProvider

	[EtModelContextMenuProvider(typeof(ScsPanelPort))]
	public sealed class ScsPanelPortEtMenuProvider : IContextMenuItemsProvider
	{
		private readonly ScsPanelPort _port;

		public ScsPanelPortEtMenuProvider(ScsPanelPort port)
		{
			ThrowIf.Argument.IsNull(port, "port");

			_port = port;
		}

		public List<ContextMenuCommandItem> GetMenuItems()
		{
			List<ContextMenuCommandItem> items = new List<ContextMenuCommandItem>();
			ContextMenuCommandItem menu = new ContextMenuCommandItem("_usePort",
				ObjectLibScsLocalizationDictionary.CONNECTOR_BOX_USE_SET.GetLocalizedString(), OnUsePort)
			{
				Image = ObjectLib.SCS.Db.Images.IncludedInTheCalculationImage
			};
			items.Add(menu);
			menu = new ContextMenuCommandItem("_unusePort",
				ObjectLibScsLocalizationDictionary.CONNECTOR_BOX_UNUSE_SET.GetLocalizedString(), OnUnusePort)
			{
				Image = ObjectLib.SCS.Db.Images.UnusedConnectionBoxImage
			};
			items.Add(menu);
			return items;
		}

		private void OnUsePort(MenuItemClickEventArgs eventArgs)
		{
			// The flag is set before the panel is told, and the change notification comes last.
			_port.IsUsePort = true;
			_port.Panel.UsePort(_port, true);
			_port.OnObjectDirectChanged();
		}

		private void OnUnusePort(MenuItemClickEventArgs eventArgs)
		{
			// A slot whose attached port has a PanelPortIndex of zero or more stays in use. A null
			// AttachedPort passes, because the lifted comparison with null is false; so does a
			// negative index.
			if (_port.AttachedPort?.PanelPortIndex >= 0) return;
			_port.IsUsePort = false;
			_port.Panel.UsePort(_port, false);
			_port.OnObjectDirectChanged();
		}
	}

	#endregion
}

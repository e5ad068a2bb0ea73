/*
 * Gives each notifier node in an OPS project's net an ElFiderSlave child, once per project.
 * Convert(IProject) checks the project's IsNotifierEsnConverted flag, warns the user, loads the
 * net and passes it to the private overloads. One overload gathers the IOpsNotifier nodes; the
 * other adds a missing ElFiderSlave child and saves each node. The flag is set and the project
 * saved even when the conversion throws, so the step does not repeat on later opens.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.Studio.Utils;
using Prisarix.Common.Nets;
using Prisarix.Electrica;
using Prisarix.OPS.AddIn.Localization;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.OPS.AddIn.Modul
{
	[Component]
	public sealed class OpsNotifierConvertService : ModuleBase.CwComponent, IOpsNotifierConvertService
	{
		#region ---------- Fields -----------------

		private readonly ICursor _cursor;
		private readonly IAcadNetFactory _netFactory;
		private readonly IMessageBox _messageBox;

		#endregion

		#region ---------- Constructors -----------

		public OpsNotifierConvertService(ICursor cursor, IAcadNetFactory netFactory, IMessageBox messageBox)
		{
			Guard.ThrowIf.Argument.IsNull(messageBox, "messageBox");
			Guard.ThrowIf.Argument.IsNull(netFactory, "netFactory");
			Guard.ThrowIf.Argument.IsNull(cursor, "cursor");

			_cursor = cursor;
			_netFactory = netFactory;
			_messageBox = messageBox;
		}

		#endregion

		#region ---------- Methods ----------------

		/// <summary>
		/// Projects that are not OpsProject, and those already flagged, return before any message
		/// is shown.
		/// </summary>
		public void Convert(IProject project)
		{
			OpsProject opsProject = project.Object as OpsProject;

			if (opsProject == null)
			{
				return;
			}

			if (opsProject.IsNotifierEsnConverted)
			{
			    return;
			}

		    _messageBox.Show(
		        OpsAddinLocalizationDictionary.БудетПроизведенноКонвертированиеПроектаВНовыйФормат_.GetLocalizedString(),
		        OpsAddinLocalizationDictionary.КонвертированиеПроекта.GetLocalizedString());

		    try
		    {
		        // The cursor change is held inside the using block and released when the net
		        // conversion ends.
		        using (_cursor.SetCursor(Cursors.Default))
		        {
		            IAcadNet net = _netFactory.NewNet();
		            net.Load();

		            Convert(net);
		        }
		    }
		    catch (Exception ex)
		    {
		        ExceptionLogger.Log(ex, CaeProjectLocalizationDictionary.СообщениеКлинентуОбошибкеПриЧтенииПроекта.GetLocalizedString());
		    }

		    opsProject.IsNotifierEsnConverted = true;
		    project.IsDirty = true;
		    project.Save();
		}

		private void Convert(IAcadNet net)
		{
			var opsNofifiers = new List<IOpsNotifier>();

			foreach (INode node in net.Nodes)
			{
				if (node is IOpsNotifier)
				{
					opsNofifiers.Add(node as IOpsNotifier);
				}
			}

			// All notifiers are gathered in a first pass and converted in a second, and modified
			// model objects are saved once at the end.
			foreach (var opsNotifier in opsNofifiers)
			{
				Convert(net, opsNotifier);
			}

			net.ModelObjects.SaveMeModifiedObjects();
		}

		private void Convert(IAcadNet net, IAcadObject opsNotifier)
		{
			// A notifier that already has any ElFiderSlave child is skipped, so a rerun adds no
			// duplicate.
			if (opsNotifier.GetChildren<ElFiderSlave>().Count > 0) return;

			// The child is created on the notifier's own paper. If the factory returns null or
			// another type, no child is added, but the notifier is still saved.
			var fs = net.ObjectFactory.CreateDo(typeof(ElFiderSlave), opsNotifier.AcId.paperId) as ElFiderSlave;

			if (fs != null)
			{
				opsNotifier.AddChild(fs);
			}

			opsNotifier.Save();
		}

		#endregion
	}
}

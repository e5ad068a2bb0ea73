/*
 * Collects the ports of one shell bus section and sorts the CaeFider instances among them into
 * input and output lists, stamping each with the section number. AddPort recurses into ports that
 * are themselves feeder masters, so nested feeders land in the same lists. As a port it has no
 * slaves, ignores add and remove requests and highlights nothing.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica
{
	/// <summary>
	/// Секция
	/// </summary>
	[ExpandableByParent]
	public sealed class ShellBusSection : IFiderMaster, IPort
	{
		/// <summary>
		/// Конструктор секции
		/// </summary>
		/// <param name="secNum">Номер секции, выводимый в отчётах</param>
		public ShellBusSection(int secNum)
		{
			// Stored once; AddFider copies it into ShellSecNum of every feeder added.
			SecNum = secNum;
		}

		/// <summary>
		/// Список всех присоединений
		/// </summary>
		public List<IPort> Ports { get; set; } = new List<IPort>();

		/// <summary>
		/// Список входных вводов
		/// </summary>
		public List<IElSupplyObject> InputFiders { get; } = new List<IElSupplyObject>();

		/// <summary>
		/// Список выходных вводов
		/// </summary>
		public List<IElSupplyObject> OutputFiders { get; } = new List<IElSupplyObject>();

		/// <summary>
		/// Порядковый номер в списке секций
		/// </summary>
		public int SecNum { get; }

		List<IPort> IPortMaster.PortList => Ports;

		bool IPortMaster.IsDictate => false;

		bool IPortMaster.IsPortExpandable => true;

		#region Реализация IPort

		/// <summary>
		/// Returns a new empty list on every call.
		/// </summary>
		List<IPortSlave> IPort.Slaves => [];

		string IPort.GetPortName()
		{
			return TitleName;
		}

		/// <summary>
		/// Название секции
		/// </summary>
		public string TitleName { get; set; }

		/// <summary>
		/// Картинка
		/// </summary>
		public Enum Image => Images.ShellSection;

		/// <summary>
		/// Intentionally does nothing; slaves cannot be attached to a bus section.
		/// </summary>
		void IPort.AddSlave(List<IAcadMasterSlaveObject> slaveList)
		{
		}

		void IPort.Remove(List<IAcadMasterSlaveObject> objList)
		{
		}

		/// <summary>
		/// Returns empty highlight info, so no objects are highlighted.
		/// </summary>
		ConnectHighlightInfo IPort.GetHighlightInfo()
		{
			return new ConnectHighlightInfo();
		}

		string IPort.OutLabel => TitleName;

		#endregion

		#region IFidersMaster

		/// <summary>
		/// Добавить присоединение
		/// </summary>
		public void AddPort(IPort port)
		{
			Ports.Add(port);
			// A port can be both a CaeFider and an IFiderMaster, in which case both branches run.
			if (port is CaeFider fider)
			{
				AddFider(fider);
			}

			if (port is IFiderMaster fiderMaster)
			{
				AddFiderMaster(fiderMaster);
			}
		}

		private void AddFiderMaster(IFiderMaster fiderMaster)
		{
			foreach (var caeFider in fiderMaster.PortList)
			{
				// Only CaeFider children whose type is not TrainMaster are passed to AddPort,
				// which also adds them to Ports and recurses further if they are masters
				// themselves.
				if (caeFider is not CaeFider { FiderType: not DbFider.FiderTypeEnum.TrainMaster } fider)
					continue;
				AddPort(fider);
			}
		}

		private void AddFider(CaeFider fider)
		{
			fider.ShellSecNum = SecNum;
			// INPUT_FIDER goes to InputFiders; every other feeder type goes to OutputFiders.
			if (fider.FiderType == DbFider.FiderTypeEnum.INPUT_FIDER)
				InputFiders.Add(fider);
			else
				OutputFiders.Add(fider);
		}
		#endregion
	}
}

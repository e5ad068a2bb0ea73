using Prisarix.Acad;
using Prisarix.Common.Nets;
using Prisarix.ModuleBase;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Module;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Utils;
using System.Collections.Generic;
using ICollection = System.Collections.ICollection;

namespace Prisarix.OPS;

/// <summary>
/// Слот - оболочка объекта. Внутри: слот и цепь
/// </summary>
internal sealed class SlotRecord
{
	public SlotRecord(IOpsSlotSocket slot, ScsCord cord, bool isReturnCord)
	{
		Slot = slot;
		Cord = cord;
		// A new record starts with a count of zero.
		Count = 0;
		IsReturnCord = isReturnCord;
	}

	public IOpsSlotSocket Slot { get; }

	public ScsCord Cord { get; }

	public bool IsReturnCord { get; }

	public int Count { get; set; }
}

/// <summary>
/// Сервис автоматической трассировки.
/// </summary>
[Component]
public sealed class AutoTraceService : IAutoTraceService
{
	#region Локальные

	private readonly ICursor _cursor;
	private readonly IOpsBusNetBuilder _opsBusNetBuilder;

	#endregion

	/// <summary>
	/// Конструктор.
	/// </summary>
	public AutoTraceService(ICursor cursor, IOpsBusNetBuilder opsBusNetBuilder)
	{
		Guard.ThrowIf.Argument.IsNull(cursor, "cursor");
		Guard.ThrowIf.Argument.IsNull(opsBusNetBuilder, "opsBusNetBuilder");
		_cursor = cursor;
		_opsBusNetBuilder = opsBusNetBuilder;
	}

	/// <summary>
	/// Автопрокладка шлейфов ОПС.
	/// </summary>
	public void AutoTraceSlots(IAcadNet net)
	{
		// The wait cursor covers the whole operation. It is restored when the using block is
		// disposed, even if a step throws.
		using (_cursor.SetCursor(Cursors.Wait))
		{
			// Existing trunk traces are cleared first so routing starts from an empty state.
			// Lengths are calculated only after routing, so they reflect the new routes.
			PrepareNet(net);

			//перезапускаем магистрали
			_opsBusNetBuilder.RouteWires(net);
			//считает длины веток
			_opsBusNetBuilder.CalcWireLength(net);
		}
	}

	/// <summary>
	/// Подготовка сети.
	/// </summary>
	/// <param name="net">Сеть.</param>
	private void PrepareNet(IAcadNet net)
	{
		//удаляем контуры и пути кабелей магистрали
		foreach (INode node in net.Nodes)
		{
			(node as IScsWireTraceSegment)?.Clear(ApplicationTypeEnum.ОПС, CableTypeEnum.Магистральный);
		}
	}
}

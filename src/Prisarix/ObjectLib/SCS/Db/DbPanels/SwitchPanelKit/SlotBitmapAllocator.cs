/*
 * Tracks slot occupancy with one bit per slot, mapping 1-based slot numbers to 0-based bits.
 * MoveTo and Free update both the bitmap and the module's SlotNumber, while CanPlace only queries.
 * MoveTo itself does not test for overlap; CanPlace is the query for that.
 */
using System;
using System.Collections;

namespace Prisarix.ObjectLib.SCS.Db.DbPanels.SwitchPanelKit;

internal sealed class SlotBitmapAllocator
{
    private readonly int _totalSlots;
    private readonly BitArray _bitmap;

    /// <param name="totalSlots">Должно быть положительным; допустимые индексы 1…<paramref name="totalSlots"/>.</param>
    public SlotBitmapAllocator(int totalSlots)
    {
        if (totalSlots <= 0)
            throw new ArgumentException("totalSlots must be positive");
        _totalSlots = totalSlots;
        _bitmap = new BitArray(totalSlots);
    }

    /// <summary>
    ///     Назначает модуль по произвольным индексам: снимает занятость в исходном диапазоне (если
    ///     <see cref="IPortModule.SlotNumber" /> корректен) и занимает новый.
    /// </summary>
    public void MoveTo(IPortModule portModule, int index)
    {
        Guard.ThrowIf.Argument.IsNull(portModule);
        var size = portModule.OccupiedSlotsCount;
        if (size <= 0)
            return;
        // An out-of-range target is ignored; for example, with 24 slots, size 2 at index 24 needs
        // slot 25 and is rejected.
        if (index < 1 || index + size - 1 > _totalSlots)
            return;

        // The old range is freed only when the module already has a slot.
        if (portModule.SlotNumber >= 1)
            SetRange(portModule.SlotNumber, size, occupied: false);

        SetRange(index, size, occupied: true);
        portModule.SlotNumber = index;
    }

    public void Free(IPortModule portModule)
    {
        Guard.ThrowIf.Argument.IsNull(portModule);
        var size = portModule.OccupiedSlotsCount;
        var start = portModule.SlotNumber;
        // Out-of-range or unplaced modules are ignored; SlotNumber is reset to 0 after freeing.
        if (start < 1 || start + size - 1 > _totalSlots)
            return;
        SetRange(start, size, occupied: false);
        portModule.SlotNumber = 0;
    }

    private void SetRange(int start1Based, int size, bool occupied)
    {
        // Converts to a bit index: slot 1 maps to bit 0.
        var start = start1Based - 1;
        for (var k = 0; k < size; k++)
        {
            _bitmap[start + k] = occupied;
        }
    }

    public bool CanPlace(int index, int size)
    {
        // For example, with 24 slots, index 23 and size 2 checks bits 22 and 23.
        if (size <= 0 || index < 1 || index + size - 1 > _totalSlots)
            return false;
        for (var k = 0; k < size; k++)
        {
            if (_bitmap[index - 1 + k])
                return false;
        }

        return true;
    }
}

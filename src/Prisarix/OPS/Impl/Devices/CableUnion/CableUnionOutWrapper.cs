/*
 * A tree item with a checkbox for one output of a cable union; ticking or unticking it adds that
 * output to the union or removes it. The constructor stores the initial state both as the shown
 * check and as _isOutUnited. Because of that, OnCheckedChanged reaches the union only when the
 * state really flips, never for a repeat of the same value.
 */
using Prisarix.Acad;
using Prisarix.Kit.CheckableItem;
using Prisarix.OPS.Interfaces.CableUnion;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Platform.Localization;
using Prisarix.OPS.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.OPS.Impl.Devices.CableUnion;

public sealed class CableUnionOutWrapper : ItemComposite, ICheckableItem
{
    private readonly IOpsCableUnion _cableUnion;
    private readonly IAcadObject _device;
    /// <summary>
    /// The last state pushed to the union; it is compared with IsChecked so that repeated
    /// notifications do nothing.
    /// </summary>
    private bool _isOutUnited;

    public CableUnionOutWrapper(
        IOpsCableUnion cableUnion,
        IAcadObject device,
        bool isChecked)
    {
        _cableUnion = cableUnion;
        _device = device;
        _isOutUnited = isChecked;
        IsChecked = isChecked;
        if (device is IOpsSlotSocket socket)
        {
            // A socket that is a slot master shows its train name; any other socket shows its
            // parent object's title, or "-" when that is missing.
            Text = socket.IsSlotMaster ?
                    socket.TrainName
                    : ((IAcadObject)socket)?.ParentObject?.TitleName ?? "-";
        }
        else
        {
            Text = device.TitleName;
        }
    }

    public IEnumerable<ICheckableItem> CheckableChildren => Children.OfType<ICheckableItem>();

    public override bool IsCategoryCheckable => true;

    protected override void OnCheckedChanged()
    {
        base.OnCheckedChanged();

        InvokePropertyChanged(nameof(IsChecked));

        // A null (undecided) check counts as not united, so it removes the output if it was
        // united.
        var isOutUnited = IsChecked.GetValueOrDefault();

        if (isOutUnited != _isOutUnited)
        {
            if (isOutUnited)
            {
                _cableUnion.AddOutToUnion(_device);
            }
            else
            {
                _cableUnion.RemoveOutFromUnion(_device);
            }

            _isOutUnited = isOutUnited;
        }
    }
}

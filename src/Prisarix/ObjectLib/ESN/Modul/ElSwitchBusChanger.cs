/*
 * Applies a switch catalogue entry to a drawing switch: it stores the entry's DbId and matches the
 * switch section count to the entry's key count, adding through the switch creator and removing
 * from the end.
 */
using Prisarix.Electrica;
using Prisarix.ObjectLib.ESN.Db.DbImpl;

namespace Prisarix.ObjectLib.ESN.Modul;

internal sealed class ElSwitchBusChanger : ElBusChanger<ElSwitch>
{
    private readonly ISwitchCreator _switchCreator;

    public ElSwitchBusChanger(ElSwitch obj, ISwitchCreator switchCreator)
        : base(obj)
    {
        Guard.ThrowIf.Argument.IsNull(switchCreator);
        _switchCreator = switchCreator;
    }

    /// <summary>
    /// Every object is accepted here; Change ignores anything that is not a DbElSwitch.
    /// </summary>
    public override bool IsSuitable(object dbObject)
    {
        return true;
    }

    public override void Change(object dbObject)
    {
        if (!(dbObject is DbElSwitch dbElSwitch))
        {
            return;
        }

        base.Instance.DbId = dbElSwitch.DbId;
        var children = base.Instance.GetChildren<ElSwitchSection>();
        if (dbElSwitch.KeyCount > children.Count)
        {
            int missingCount = dbElSwitch.KeyCount - children.Count;
            for (int i = 0; i < missingCount; i++)
            {
                // New sections get 1-based positions after the existing ones: with one section and
                // a key count of 3, the first call passes 2.
                _switchCreator.AddSection(base.Instance, children.Count + i + 1);
            }
        }
        else if (dbElSwitch.KeyCount < children.Count)
        {
            int surplusCount = children.Count - dbElSwitch.KeyCount;
            for (int j = 0; j < surplusCount; j++)
            {
                base.Instance.RemoveChild(children[children.Count - j - 1]);
            }
        }
    }
}

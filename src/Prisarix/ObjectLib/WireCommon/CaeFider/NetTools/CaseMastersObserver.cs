/*
 * Follows cable slave master links upward to collect the chain of objects an object is connected
 * to, and warns the user when that chain loops back on itself. GetCaseMasters recurses one master
 * at a time and passes along the path of objects visited so far. When it meets an object already
 * on that path, it records the object in the caller-owned cycledObjects list, so the warning from
 * ShowErrorMessage appears only once per looping object.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS;
using Prisarix.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.NetTools;

using static MessageBoxButton;
using static MessageBoxImage;
using static WireCommonLocalizationDictionary;

[Component]
public sealed class CaseMastersObserver : ICaseMastersObserver
{
    private readonly IMessageBox _messageBox;
    public CaseMastersObserver(IMessageBox messageBox)
    {
        Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
        _messageBox = messageBox;
    }
    /// <summary>
    /// Results are ordered nearest first: if obj's slave has master owner B, and B's slave has
    /// master owner C, the result is [B, C]. Each recursive call gets a fresh list holding the old
    /// path plus obj and the master, so the caller's processedObjects is never changed.
    /// </summary>
    public IReadOnlyList<IAcadObject> GetCaseMasters(IAcadObject obj, IReadOnlyList<IAcadObject> processedObjects, IList<IAcadObject> cycledObjects)
    {
        Guard.ThrowIf.Argument.IsNull(processedObjects,nameof(processedObjects));
        Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));
        var ret = new List<IAcadObject>();
        if (processedObjects.Contains(obj))
        {
            if (!cycledObjects.Contains(obj))
            {
               cycledObjects.Add(obj);
               ShowErrorMessage(obj, processedObjects);
            }
            return ret;
        }
        List<ScsCableSlave> slaves;
        if (obj is IPortSlave port)
        {
            if (port.SlaveOwner is not IAcadObject owner)
                return new List<IAcadObject>();
            slaves = owner.GetChildren<ScsCableSlave>();
        }
        else slaves = obj.GetChildren<ScsCableSlave>();
        // With zero or several slaves the chain cannot be followed unambiguously, so the walk ends
        // here.
        if (slaves.Count != 1) return ret;
        if (slaves[0].Master != null)
        {
            ret.Add(slaves[0].Master.MainAcadNodeOwner!);
            ret.AddRange(GetCaseMasters(slaves[0].Master.MainAcadNodeOwner!, [..processedObjects, obj, slaves[0].Master!], cycledObjects));
        }
        return ret;
    }
    private void ShowErrorMessage(IAcadObject obj, IReadOnlyList<IAcadObject> processedObjects)
    {
        var message = LocalizationManager.GetLocalizedString(Cycleerror_errormessage);
        message += '\n';
        message += obj.TitleName;
        // Walks the path from the most recent entry backward and stops at obj, so the message
        // lists only the objects that form the loop.
        foreach(var o in processedObjects.Reverse())
        {
            message += '\n';
            if (o != o.MainOwner)
            {
                message += o.MainOwner.TitleName;
                message += " - ";
                message += o.ParentObject.TitleName;
            }
            else  message += o.TitleName;
            if (o == obj) break;
        }
        message += '\n';
        message += LocalizationManager.GetLocalizedString(Breakconnection_inputobject);

        _messageBox.Show(message, LocalizationManager.GetLocalizedString(Connecterror_caption),OK, Warning);
    }
}

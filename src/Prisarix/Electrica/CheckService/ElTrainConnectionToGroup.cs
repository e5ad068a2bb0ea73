/*
 * Checks that an object fed through a cable from another object's outgoing contact belongs to the
 * same fider as that feeding object. CheckObject follows the ScsCableSlave child to its master
 * ScsCableOut, takes the cable's parent as the owner and compares the fiders that GetMasterFider
 * resolves for both. Check runs over IFiderObject nodes, then over ElFider nodes; both passes add
 * errors, but only the second updates the counters.
 */
using System;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.Platform.Localization;
using Prisarix.SCS;

namespace Prisarix.Electrica.CheckService;

/// <summary>
/// Проверка Подключения объектов шлейфом к отходящим контактам  (к одному аппарату связи)
/// </summary>
internal sealed class ElTrainConnectionToGroup : CaeBaseCheck
{
    /// <summary>
    /// Конструктор Проверки Подключения объектов шлейфом к отходящим контактам  (к одному аппарату связи)
    /// </summary>
    public ElTrainConnectionToGroup(IAcadNet net)
        : base(net)
    {
        Text = ElectricaCoreLocalizationDictionary.ПодключениеОбъектовШлейфом_КОтходящимКонтактам.GetLocalizedString();
        NameOfCheck = ElectricaCoreLocalizationDictionary.ПодключениеОбъектовШлейфом_КОтходящимКонтактам.GetLocalizedString();
    }

    protected override void Check()
    {
        foreach (IFiderObject item in AcadNet.GetNodes<IFiderObject>())
        {
            // The result is discarded here, so these objects only add error entries.
            CheckObject(item);
        }

        foreach (ElFider item in AcadNet.GetNodes<ElFider>())
        {
            if (CheckObject(item))
            {
                CountSuccObject++;
            }
            else
            {
                CountErrorObject++;
            }
        }
    }

    private bool CheckObject(IAcadObject obj)
    {
        ScsCableOut? cableOut = GetMasterCableOut(obj);

        if (cableOut is null)
        {
            // An object not fed from an outgoing cable has nothing to compare and passes.
            return true;
        }

        IAcadObject? cableOutOwner = cableOut.ParentObject;

        if (cableOutOwner is null)
        {
            // A cable out with no parent aborts the whole check with an exception instead of
            // recording an error.
            throw new Exception($"{ElectricaCoreLocalizationDictionary.НеНайденВладелецДляОтходящегоКабеля_CableOut_.GetLocalizedString()}");
        }

        if (cableOutOwner.MainAcadNodeOwner is IFiderObject)
        {
            // When the owner sits inside a main node that is a fider object, that main node is
            // used both for the fider lookup and for the name in the message.
            cableOutOwner = cableOutOwner.MainAcadNodeOwner;
        }

        ICaeFider? objMasterFider = GetMasterFider(obj);
        ICaeFider? ownerMasterFider = GetMasterFider(cableOutOwner);
        var objName = obj.MainOwner == obj ? obj.TitleName : $"{obj.MainOwner}: {obj.TitleName}";
        var ownerName = cableOutOwner.MainOwner == cableOutOwner ? cableOutOwner.TitleName : $"{cableOutOwner.MainOwner}: {cableOutOwner.TitleName}";

        if (objMasterFider is null)
        {
            var error = new CaeCheckErrorObj($"{string.Format(ElectricaCoreLocalizationDictionary.Объект__0__ПодключенК_1__НоНеЯвляетсяПотребителемКакогоЛибоФидераРУ.GetLocalizedString(), objName, ownerName)}");
            error.AddErrorObj(obj);
            ErrorList.Add(error);

            return false;
        }

        // Fiders are compared by reference; an owner with no fider also differs from a non-null
        // object fider, so the object fails.
        if (objMasterFider != ownerMasterFider)
        {
            var error = new CaeCheckErrorObj($"{string.Format(ElectricaCoreLocalizationDictionary.Объект__0__ПодключенК_1__НоОниНеЯвляютсяОбъектамиОдногоФидераРУ.GetLocalizedString(), objName, ownerName)}");
            error.AddErrorObj(obj);
            ErrorList.Add(error);

            return false;
        }

        return true;
    }

    private ScsCableOut? GetMasterCableOut(IAcadObject obj)
    {
        return obj.GetChild<ScsCableSlave>()?.Master as ScsCableOut;
    }

    /// <summary>
    /// Returns null for any object that is neither an IFiderObject nor a CaeFider.
    /// </summary>
    private ICaeFider? GetMasterFider(IAcadObject obj)
    {
        ICaeFider? fider = null;

        if (obj is IFiderObject fiderObj)
        {
            fider = fiderObj.GetFider();
        }
        else if (obj is CaeFider caeFider)
        {
            fider = caeFider.GetFider();
        }

        return fider;
    }
}

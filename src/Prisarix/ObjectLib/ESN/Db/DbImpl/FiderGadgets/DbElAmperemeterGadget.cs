/*
 * Binds an ammeter database object to a fider gadget. After initialization the gadget type is set
 * from the ammeter's install type, and the count is computed from the mount place and the
 * ammeter's phase count rather than stored.
 */
using System;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Data;
using InstallType = Prisarix.ObjectLib.ESN.Db.ElsEnums.ElControlMeasureDeviceInstallType;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets;

[ItemSerializable]
[RectPropertyGridMenuProvider(typeof(DbElFiderGadgetRectMenu))]
[CategoryOrders(PlatformLocalizationDictionary.Параметры, 1, PlatformLocalizationDictionary.RefComponent, 2)]
public sealed class DbElAmperemeterGadget: DbObjectProvider
{
    public override void Initialize()
    {
        base.Initialize();
        // A gadget with no database object keeps the gadget type that base.Initialize left in
        // place.
        if (DbObject == null)
        {
            return;
        }
        // The cast requires DbObject to be a DbElAmperemeter at this point. IT_DIN maps to DIN,
        // and every other install type maps to Panel.
        FiderGadgetType = ((DbElAmperemeter)DbObject).InstallType == InstallType.IT_DIN ? ElFiderGadgetType.DIN : ElFiderGadgetType.Panel;
    }

    private MountPlace _mountPlace;

    [PropertyOrder(199)]
    [Property(Text = ElsLocalizationDictionary.МестоУстановки, Category = PlatformLocalizationDictionary.RefComponent)]
    [DatabaseSerializable]
    public MountPlace MountPlace
    {
        get => _mountPlace;
        set
        {
            _mountPlace = value;
            // Raises "RectTitle" so that views relying on it are refreshed when the mount place
            // changes.
            InvokePropertyChanged("RectTitle");
        }
    }
    
    /// <summary>
    /// Derived quantity whose setter ignores assignments. A non-ammeter object, L, N and any
    /// unlisted place give 1. LL gives 2 and LLL gives 3 for a single-phase ammeter, and both give
    /// 1 for any other phase count.
    /// </summary>
    public override int Count
    {
        get
        {   
            if (DbObject is not DbElAmperemeter amperemeter)
            {
                return 1;
            }
            
            switch (MountPlace)
            {
                case MountPlace.L:
                case MountPlace.N:
                    return 1;
                
                case MountPlace.LL:
                    return amperemeter.PhaseCount == PhaseCountEnum.ONE ? 2 : 1;
                
                case MountPlace.LLL:
                    return amperemeter.PhaseCount == PhaseCountEnum.ONE ? 3 : 1;
                
                default: 
                    return 1;
            }
        }
        set { }
    }

    public override Type DbIdType => typeof(DbElAmperemeter);

    protected override Type GetGadgetType()
    {
        return typeof(DbElAmperemeter);
    }
}

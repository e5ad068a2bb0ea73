/*
 * Reacts to structure composition events. When a device is added, it attaches a phone profile to a
 * phone cross, or a group port to a phone profile or switch panel. When a phone profile or group
 * port is erased, it detaches it from its parent and marks the event handled. Nothing happens
 * until Initialize has subscribed the handlers.
 */
using System;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Acad.StructureCompose;
using Prisarix.CAE;
using Prisarix.CAE.Module;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.SCS;
using Prisarix.ObjectLib.SCS.Db.DbPhone;
using Prisarix.Platform.Localization;
using Prisarix.SCS.Localization;
using Prisarix.Studio;
using Prisarix.Utils;
using static Prisarix.SCS.Localization.ScsCoreLocalizationDictionary;

namespace Prisarix.SCS;

/// <summary>
/// Сервис компоновки коммутационного оборудования
/// </summary>
[Component]
public sealed class SwitchComposeService : CwComponent, ISwitchComposeService
{
    public override void Initialize()
    {
        StructureComposeManager.AddItem += AddDevice;
        StructureComposeManager.EraseItem += RemoveDevice;
    }

    private void AddDevice(object? sender, EventArgs args)
    {
        // Arguments that are not an ObjectArg, or that carry no IAcadObject, are ignored.
        var device = (args as ObjectArg)?.ArgObject as IAcadObject;

        if (device == null)
        {
            return;
        }

        // The two checks are independent. The switch panel test compares the exact runtime type,
        // so subclasses of ScsSwitchUtpPanel get no group port.
        if (device is ScsBaseCross)
        {
            AddDeviceToPhoneCross(device as ScsBaseCross);
        }

        if (device is ScsPhoneProfile || device.GetType() == typeof(ScsSwitchUtpPanel))
        {
            AddGroupPortToProfile(device);
        }
    }

    private void RemoveDevice(object? sender, ObjectArg objArg)
    {
        var acadObj = objArg.ArgObject as IAcadObject;
        if (acadObj == null)
        {
            return;
        }

        // Only these two kinds are detached and flagged Handled; any other erased object is left
        // untouched for other handlers.
        if (acadObj is ScsPhoneProfile)
        {
            acadObj.ParentObject.RemoveChild(acadObj);
            objArg.Handled = true;
        }

        if (acadObj is ScsGroupPort)
        {
            acadObj.ParentObject.RemoveChild(acadObj);
            objArg.Handled = true;
        }
    }

    /// <summary>
    /// Добавляет в линию телефонной перекрестки объект телефонного профиля на его линию
    /// </summary>
    /// <param name="phoneCross"></param>
    private void AddDeviceToPhoneCross(ScsBaseCross phoneCross)
    {
        var profile = phoneCross.Net.ObjectFactory.CreateDoFromDb(
            typeof(DbScsPhoneProfile), phoneCross.AcId.paperId) as ScsPhoneProfile;
        if (profile == null)
        {
            return;
        }

        // устанавливаем свойства профиля
        profile.DescriptionName = profile.Db.DbName;
        // The slot number is read from the cross only after the profile has been attached to it.
        phoneCross.AddChild(profile);

        // устанавливаем номер слота
        var lastFreeCellIndex = phoneCross.LastFreeCellIndex;
        profile.SlotNumber = lastFreeCellIndex;
    }

    /// <summary>
    /// Добавляет в профиль объект порта групп розеток
    /// </summary>
    /// <param name="profile"></param>
    private void AddGroupPortToProfile(IAcadObject profile)
    {
        var groupPort = profile.Net.ObjectFactory.CreateDo<ScsGroupPort>(
            profile.MainAcadNodeOwner.AcId.paperId);

        // устанавливаем свойства порта
        profile.AddChild(groupPort);

        // The number in the title is the profile's ContentList count, taken after AddChild has
        // run.
        groupPort.TitleName = string.Format(
            LocalizationManagerExtension.GetLocalizedString<ScsCoreLocalizationDictionary>(Соединение_0_),
            profile.ContentList.Count);
    }
}

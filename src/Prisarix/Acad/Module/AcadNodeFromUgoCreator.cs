/*
 * Creates CAD nodes from UGO data, either picked by the user from the UGO base or passed in
 * directly. Both public methods reset a shared MultiplyInstallation flag and start a keyboard hook
 * for the installation, then stop it in a finally block. Pressing either Shift key while the hook
 * runs sets the flag, and the installer receives it. InstallObjectByUser then picks a route from
 * the object type bound to the UGO: plain graphics, a floating property page, or a custom creator
 * named by an attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Events;
using Prisarix.Acad.FloatingPropertyPage;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Net;
using Prisarix.Platform.Project;
using Prisarix.Utils;

namespace Prisarix.Acad.Module;

[Component]
public sealed class AcadNodeFromUgoCreator : IAcadNodeFromUgoCreator {
    private readonly IEquipmentSetterService _equipmentSetterService;
    private readonly IUgoBaseComponent _ugoBaseComponent;
    private readonly IUgoTypes _ugoTypesComponent;
    private readonly IUgoObjectInstaller _objInstaller;

    public AcadNodeFromUgoCreator(IUgoTypes ugoTypesComponent, IUgoObjectInstaller objInstaller,
        IEquipmentSetterService equipmentSetterService, IUgoBaseComponent ugoBaseComponent) {
        Guard.ThrowIf.Argument.IsNull(ugoBaseComponent);
        Guard.ThrowIf.Argument.IsNull(equipmentSetterService);
        Guard.ThrowIf.Argument.IsNull(objInstaller);
        Guard.ThrowIf.Argument.IsNull(ugoTypesComponent);

        _ugoTypesComponent = ugoTypesComponent;
        _objInstaller = objInstaller;
        _equipmentSetterService = equipmentSetterService;
        _ugoBaseComponent = ugoBaseComponent;
    }

    /// <summary>
    /// One instance is reused across calls; once a Shift press sets IsTrue, it stays set until the
    /// next public call resets it.
    /// </summary>
    private readonly MultiplyInstallation _multiplyInstallation = new MultiplyInstallation();

    private UserActivityHook _hook;

    /// <summary>
    /// Created on first use, subscribed to KeyDown once and stopped right away; later calls start
    /// and stop this same instance.
    /// </summary>
    private UserActivityHook Hook {
        get {
            if (_hook == null) {
                _hook = new UserActivityHook(false, true);
                _hook.KeyDown += KeyDown;
                _hook.Stop(true, true, false);
            }
            return _hook;
        }
    }

    private void KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
        if (e?.KeyCode is System.Windows.Forms.Keys.LShiftKey or System.Windows.Forms.Keys.RShiftKey) {
            _multiplyInstallation.IsTrue = true;
        }
    }

    public List<IAcadNode> CreateFromUgoBase(IAcadNet net, Type objType, bool isShowDbAgent) {
        Guard.ThrowIf.Argument.IsNull(net);

        // Resetting first keeps a Shift press from an earlier call from carrying over.
        _multiplyInstallation.IsTrue = false;
        try {
            if (!SelectUgoFromUgoBase(out WoUgoData ugoData, objType, isShowDbAgent)) {
                // A false result from the UGO base yields an empty list; the finally block still
                // stops the hook, creating it on first use.
                return new List<IAcadNode>();
            }
            Hook.Start(false, true);
            return InstallObjectByUser(net, ugoData, isShowDbAgent);
        }
        finally {
            Hook.Stop(true, true, false);
        }
    }

    public List<IAcadNode> CreateByUgoData(IAcadNet net, WoUgoData ugoData) {
        Guard.ThrowIf.Argument.IsNull(net);

        _multiplyInstallation.IsTrue = false;
        try {
            Hook.Start(false, true);
            // Always uses TechnicalEquipAssigned and never shows the DB agent; the mode takes
            // effect only in the branch without a CustomCreatorAttribute.
            return InstallObjectByUser(net, ugoData, false, ObjectCreationMode.TechnicalEquipAssigned);
        }
        finally {
            Hook.Stop(true, true, false);
        }
    }
    
    private List<IAcadNode> InstallObjectByUser(IAcadNet net, WoUgoData ugoData, bool isShowDbAgent,
        ObjectCreationMode creationMode = ObjectCreationMode.Default) {
        // With no open project nothing is installed and an empty list is returned.
        if (!ProjectInfoService.IsProjectOpened) {
            return new List<IAcadNode>();
        }
        // Установка без указания технологического оборудования/операции/ направления/и.т.д.
        if (ugoData.UgoElemTypeId <= 0) {
            // A type id of 0 or below, like an id with no known type below, installs graphics
            // only, with ObjectCreationMode.Default whatever creationMode was passed.
            return _objInstaller.SetUgoObject(net, ugoData, _multiplyInstallation, isShowDbAgent, true, ObjectCreationMode.Default);
        }

        // Находим тип объекта для установки
        Type objType = _ugoTypesComponent.GetTypeById(ugoData.UgoElemTypeId);
        if (objType == null) {
            // Если не нашли тип объекта, устанавливаем графику объекта без привязки
            return _objInstaller.SetUgoObject(net, ugoData, _multiplyInstallation, isShowDbAgent, true, ObjectCreationMode.Default);
        }

        // Если создается объект бизнес-логики с помощью окна свойств, то открываем окно
        if (typeof(ISetWithOptions).IsAssignableFrom(objType)) {
            // Types implementing ISetWithOptions bypass the installer and the multiply flag
            // entirely.
            return _equipmentSetterService.CreateFloatingPageAndInstall(ugoData, objType);
        }

        if (objType.GetCustomAttributes(typeof(CustomCreatorAttribute), true).FirstOrDefault() is not CustomCreatorAttribute customCreator) {
            // устанавливаем графику и при этом аггрегируем данные объекта бизнес-логики из Re-таблицы
            return _objInstaller.SetUgoObject(net, ugoData, _multiplyInstallation, isShowDbAgent, true, creationMode);
        }

        // CreatorType needs a parameterless constructor for Activator.CreateInstance; an instance
        // that is not an ICustomUgoCreator raises an exception naming the object type.
        if (Activator.CreateInstance(customCreator.CreatorType) is not ICustomUgoCreator creator) {
            throw new Exception($"{objType.FullName} ICustomUgoCreator can't be null");
        }

        return creator.Create(ugoData);
    }

    private bool SelectUgoFromUgoBase(out WoUgoData ugoData, Type objType, bool isShowDbAgent) {
        if (objType != null) {
            // With a type, the UGO base is opened filtered by that type's id; without one, the
            // general overload is used.
            int objTypeId = _ugoTypesComponent.GetTypeId(objType);
            return _ugoBaseComponent.ShowUgoBase(out ugoData, objTypeId, isShowDbAgent, true);
        }
        return _ugoBaseComponent.ShowUgoBase(out ugoData, isShowDbAgent);
    }
}

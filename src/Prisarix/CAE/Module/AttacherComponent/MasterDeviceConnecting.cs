/*
 * Runs a modal wizard that connects drawing objects as slaves to a master port object, and keeps
 * the wizard's root between runs. ShowWizard takes its root from an id passed in, from the last
 * selection, or from the first bank object of DefaultMasterType. It then reopens the dialog in a
 * loop. Each time the dialog closes with an action code, the matching handler prompts for objects
 * in the drawing, changes the master's slave list, saves modified objects and highlights the
 * structure. The chosen root's type also drives GetDD, which lists top-level objects of that type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE.AttacherComponent;
using Prisarix.CAE.Localization;
using Prisarix.ModuleBase;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.AttacherComponent
{
    [Component]
    public sealed class MasterDeviceConnecting : CwComponent, IMasterDeviceConnecting
    {
        #region private
        private readonly IUgoTypes _ugoTypes;
        private readonly IWoBankCollection _bankCollectionService;
        private readonly IScaledSelectionService _acadServicesScaledSelection;
        private readonly IEngProjectService _engProjectService;
        private readonly ICaeCollAttachProvider _caeCollAttachProvider;
        private readonly ICaeObjectHighlightService _caeObjectHighlightService;
        private readonly IAcadArxService _acadArxService;
        private readonly IDialogStack _dialogStack;
        private readonly IMessageBox _messageBox;
        private readonly IAcadNetFactory _netFactory;
        /// <summary>
        /// Concrete type of the current root object. GetDD lists objects of this type, and lists
        /// nothing while it is null.
        /// </summary>
        private Type _selectedType;
        /// <summary>
        /// Root master id used by the next ShowWizard. GlobalId.Null makes ShowWizard fall back to
        /// DefaultMasterType.
        /// </summary>
        private GlobalId _rootObjectAcId;
        /// <summary>
        /// True only while a wizard is showing, so a second ShowWizard call is refused with a
        /// warning instead of opening another dialog.
        /// </summary>
        private bool _wizardOpened;
        /// <summary>
        /// Tree filter passed to each newly created form. It may be null.
        /// </summary>
        private Predicate<IItem> _filter;
        #endregion

        public MasterDeviceConnecting(IUgoTypes ugoTypes, ICaeCollAttachProvider caeCollAttachProvider, ICaeObjectHighlightService caeObjectHighlightService,
            IAcadArxService acadArxService, IDialogStack dialogStack, IWoBankCollection bankCollectionService, IScaledSelectionService acadServicesScaledSelection, 
            IEngProjectService engProjectService, IMessageBox messageBox, IAcadNetFactory netFactory)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
            Guard.ThrowIf.Argument.IsNull(ugoTypes, nameof(ugoTypes));
            Guard.ThrowIf.Argument.IsNull(caeCollAttachProvider, nameof(caeCollAttachProvider));
            Guard.ThrowIf.Argument.IsNull(caeObjectHighlightService, nameof(caeObjectHighlightService));
            Guard.ThrowIf.Argument.IsNull(acadArxService, nameof(acadArxService));
            Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
            Guard.ThrowIf.Argument.IsNull(bankCollectionService, nameof(bankCollectionService));
            Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection, nameof(acadServicesScaledSelection));
            Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
            _ugoTypes = ugoTypes;
            _caeCollAttachProvider = caeCollAttachProvider;
            _caeObjectHighlightService = caeObjectHighlightService;
            _acadArxService = acadArxService;
            _dialogStack = dialogStack;
            _bankCollectionService = bankCollectionService;
            _acadServicesScaledSelection = acadServicesScaledSelection;
            _engProjectService = engProjectService;
            _messageBox = messageBox;
            _netFactory = netFactory;
        }

        /// <summary>
        /// Used only when no root id is set, to pick the first bank object of this type.
        /// </summary>
        public Type DefaultMasterType { get; set; }

        /// <summary>
        /// Сброс выбранного головного объекта
        /// </summary>
        public void ResetWizard()
        {
            // With the root cleared, the next ShowWizard starts from DefaultMasterType, or with no
            // root if none is found.
            _rootObjectAcId = GlobalId.Null;
        }

        /// <summary>
        /// Запуск мастера подключения оборудования к головному.
        /// </summary>
        public void ShowConnectingMasterWizard(GlobalId objIds)
        {
            _rootObjectAcId = objIds;
            ShowWizard();
        }

        /// <summary>
        /// Optional. When set, it expands each picked object into the objects to add or remove.
        /// When null, picked objects are used as they are.
        /// </summary>
        public IMasterDeviceConnectingResolver ConnectingResolver { get; set; }

        public void ShowWizard()
        {
            if (_wizardOpened)
            {
                _messageBox.Show(CaeProjectLocalizationDictionary.МастерПодключенияОборудованияУжеОткрытНаДругомПлане_.GetLocalizedString(), PlatformLocalizationDictionary.Предупреждение);
                return;
            }
            try
            {
                // This check runs before the flag is set; on every path the finally block leaves
                // the flag cleared.
                if (!_engProjectService.isCurrentPageInProject())
                {
                    _acadArxService.acadConsoleWrite("\n" + CaeProjectLocalizationDictionary.АктивныйЧертежНеВключенВПроект.GetLocalizedString());
                    return;
                }
                _wizardOpened = true;
                // One net instance serves the whole session, so the handlers open objects from the
                // same net as the root.
                var acadNet = _netFactory.NewNet();
                using var wizard = new ObjectConnectingForm(this, acadNet);
                if (_filter is not null)
                {
                    wizard.SetFilter(_filter);
                }
                // With no root id, LoadDefaultMaster may set one, which the next check then opens.
                if (_rootObjectAcId.IsNull)
                {
                    LoadDefaultMaster();
                }
                if(!_rootObjectAcId.IsNull)
                {
                    var masterObj = acadNet.OpenObject(_rootObjectAcId);
                    // A live object that is not an IPortArchitecture leaves the form's root as it
                    // is. A missing or dead object clears it.
                    if (masterObj is not null && masterObj.IsObjectAlive)
                    {
                        if (masterObj is IPortArchitecture)
                        {
                            var node = new PortMasterNode(masterObj as IPortArchitecture);
                            _selectedType = masterObj.GetType();
                            wizard.SetRoot(node);
                        }
                    }
                    else
                    {
                        wizard.SetRoot(null);
                    }

                }
                // Each dialog closure carries an action code. Resetting it to Nothing before
                // showing means a plain close ends the loop.
                wizard.DlgResult = ObjectConnectingForm.Results.Nothing;
                wizard.UpdateView();
                wizard.ShowDialogOnOwner(_dialogStack);
                // Each pass runs the requested action while the dialog is closed, then shows the
                // dialog again. For example, AddSlave prompts for a set of drawing objects and
                // attaches them before the form reappears.
                while (wizard.DlgResult != ObjectConnectingForm.Results.Nothing)
                {
                    if (wizard.DlgResult == ObjectConnectingForm.Results.AddSlave) { AddReference(wizard); }
                    if (wizard.DlgResult == ObjectConnectingForm.Results.Delete) { RemReference(wizard, acadNet); }
                    if (wizard.DlgResult == ObjectConnectingForm.Results.SelectWo) { SelectDistrDevice(wizard, acadNet); }

                    wizard.DlgResult = ObjectConnectingForm.Results.Nothing;
                    wizard.UpdateView();
                    wizard.ShowDialogOnOwner(_dialogStack);
                }
                // The master of the item left selected becomes the root for the next run. No
                // selection resets the root.
                _rootObjectAcId = wizard.SelectedItem?.MainOwner.AcId ?? GlobalId.Null;
            }
            finally
            {
                // Runs on every exit path, including the early return and exceptions, so the
                // wizard can be opened again.
                _wizardOpened = false;
            }
        }

        private void LoadDefaultMaster()
        {
            if(DefaultMasterType == null)
            {
                return;
            }

            // Any exception from the type lookup, or a negative id, means there is no default
            // master, and the root stays unset.
            var masterTypeId = -1;
            try
            {
                masterTypeId = _ugoTypes.GetTypeId(DefaultMasterType);
            }
            catch (Exception)
            {
                return;
            }

            if (masterTypeId < 0)
            {
                return;
            }
            // The bank is loaded before it is queried. Only the first id of that type is taken,
            // and an empty list leaves the root unset.
            _bankCollectionService.LoadBank();
            
            _bankCollectionService.GetBankColl(out var list, masterTypeId);
            if(list.Length == 0)
            {
                return;
            }
            _rootObjectAcId = list[0];
        }

        /// <summary>
        /// Adds to master every selected id that opens as a master-slave object. With a resolver,
        /// its results are merged with nulls and duplicates dropped; without one, each object is
        /// added directly. If master is not an IPort, nothing is attached or saved. Otherwise the
        /// change is saved through the master's net and the new structure is highlighted, followed
        /// by an Enter prompt.
        /// </summary>
        public void AddReference(IAcadMasterSlaveObject master, GlobalId[] slavesId)
        {
            var net = master.Net;
            var addList = new List<IAcadMasterSlaveObject>();
            foreach (var slaveId in slavesId)
            {
                if (net.OpenObject(slaveId) is not IAcadMasterSlaveObject slaveObj) continue;
                if (ConnectingResolver != null)
                {
                    var lst = ConnectingResolver.ResolveMasterSlaveObjectOnAdd(master, slaveObj);
                    foreach (var addObj in lst)
                    {
                        if (addObj is null || addList.Contains(addObj))
                            continue;
                        addList.Add(addObj);
                    }
                }
                else
                {
                    addList.Add(slaveObj);
                }
            }
            if (master is not IPort masterport)
                return;
            masterport.AddSlave(addList);

            net.ModelObjects.SaveMeModifiedObjects();

            HightlightObjectStructureAfter(master);
        }

        private void AddReference(ObjectConnectingForm wizard)
        {
            // Needs a selected item in the form. The current structure is highlighted before the
            // selection prompt, so existing connections are visible while picking.
            var objMaster = wizard.SelectedItem;
            if (objMaster is null) return;

            HightlightObjectStructureBefor(objMaster);

            var ids = _acadServicesScaledSelection.SelectWoSet("\n" + CaeProjectLocalizationDictionary.УкажитеНаборОбъектовДляПодключения.GetLocalizedString());
            // A null selection leaves the master unchanged.
            if (ids is null) return;
            
            AddReference(objMaster, ids);
        }

        /// <summary>
        /// Removal counterpart of AddReference. A null resolver list is skipped and duplicates are
        /// dropped. If the selected item is not an IPort, nothing is removed or saved.
        /// </summary>
        private void RemReference(ObjectConnectingForm wizard, IAcadNet acadNet)
        {
            HightlightObjectStructureBefor(wizard.SelectedItem);
            var ids = _acadServicesScaledSelection.SelectWoSet("\n" + CaeProjectLocalizationDictionary.УкажитеНаборОбъектовДляОтключения.GetLocalizedString());
            if (ids is null) return;

            var objMaster = wizard.SelectedItem;
            var remList = new List<IAcadMasterSlaveObject>();
            foreach (var id in ids)
            {
                if (acadNet.OpenObject(id) is not IAcadMasterSlaveObject slaveObj) continue;
                if (ConnectingResolver != null)
                {
                    var lst = ConnectingResolver.ResolveMasterSlaveObjectOnRem(objMaster, slaveObj);
                    if (lst != null)
                    {
                        foreach (var remObj in lst)
                        {
                            if (!remList.Contains(remObj))
                                remList.Add(remObj);
                        }
                    }
                }
                else
                {
                    remList.Add(slaveObj);
                }
            }
            if (objMaster is not IPort masterport)
                return;
            masterport.Remove(remList);
            acadNet.ModelObjects.SaveMeModifiedObjects();

            HightlightObjectStructureAfter(objMaster);
        }
        #region IMasterDeviceConnecting Members

        GlobalId IMasterDeviceConnecting.Select()
        {
            return GlobalId.Null;
        }

        void IMasterDeviceConnecting.GetDD(out List<IAcadObject> objectList, IAcadNet acadNet)
        {
            // The list is always created, so callers get an empty list when no root type is known
            // or the provider returns null.
            objectList = new List<IAcadObject>();
            if (_selectedType == null)
                return;

            var ids = _caeCollAttachProvider.GetColl(_selectedType);
            if (ids == null)
                return;

            for (var i = 0; i < ids.Length; i++)
            {
                // Only AcadNode objects with no ComplexOwner are listed, so objects that belong to
                // a compound owner are left out. The result is then sorted in place.
                if (acadNet.OpenObject(ids[i]) is not AcadNode obj || obj.ComplexOwner != null)
                    continue;
                objectList.Add(obj);
            }
            objectList.InsertionSort();
        }

        void IMasterDeviceConnecting.AddDevice(IAcadObject obj)
        {
            
        }

        void IMasterDeviceConnecting.RemoveDevice(IAcadObject obj)
        {
            
        }
        #endregion

        private void SelectDistrDevice(ObjectConnectingForm wizard, IAcadNet acadNet)
        {
            // A null pick leaves masterObj null and clears the form's root. An IPortArchitecture
            // becomes the new root, which updates the listed type and the stored root id.
            var masterWoId = _acadServicesScaledSelection.SelectWo("\n" + CaeProjectLocalizationDictionary.УкажитеОбъектДляВыполненияПодключенийКНему.GetLocalizedString());
            IAcadObject masterObj = null;
            if (!masterWoId.IsNull)
                masterObj = acadNet.OpenObject(masterWoId);
            
            if(masterObj is IPortArchitecture)
            {
                var node = new PortMasterNode(masterObj as IPortArchitecture);
                _selectedType = masterObj.GetType();
                wizard.SetRoot(node);
                _rootObjectAcId = masterObj.AcId;
            }
            else
            {
                wizard?.SetRoot(null);
            }
        }

        /// <summary>
        /// Highlights the port's structure without waiting. Non-IPort objects and ports with no
        /// highlight info are skipped.
        /// </summary>
        public void HightlightObjectStructureBefor(IAcadObject master)
        {
            var port = master as IPort;
            var highlightData = port?.GetHighlightInfo();
            if (highlightData == null)
                return;

            _caeObjectHighlightService.HighlightStructure(highlightData);
        }

        /// <summary>
        /// Same highlight as before a change, followed by an Enter prompt through
        /// ResetWithResponse, so each add or remove pauses on its result.
        /// </summary>
        private void HightlightObjectStructureAfter(IAcadObject master)
        {
            var port = master as IPort;
            var highlightData = port?.GetHighlightInfo();
            if (highlightData == null)
                return;

            _caeObjectHighlightService.HighlightStructure(highlightData);
            _caeObjectHighlightService.ResetWithResponse("\n" + CaeProjectLocalizationDictionary.ДляПродолженияНажмите_Enter__.GetLocalizedString());
        }

        public void RemoveAll(IPort port)
        {
            // The port must also be a master-slave object for its slaves to be cleared. The change
            // is saved through that object's net.
            var master = port as IAcadMasterSlaveObject;
            if (master == null)
                return;
            master.RemoveAll();
            master.Net.ModelObjects.SaveMeModifiedObjects();
        }

        string[] IMasterDeviceConnecting.GetSlavesString(IAcadMasterSlaveObject portObj)
        {
            // Non-IPort objects give an empty array. Otherwise there is one name per slave, in the
            // port's order.
            if (portObj is not IPort port) return Array.Empty<string>();
            return port.Slaves.Select(slave => slave.SlaveName).ToArray();
        }

        /// <summary>
        /// Stored here and read only when ShowWizard creates its form, so a change does not reach a
        /// wizard that is already showing.
        /// </summary>
        public void SetTreeFilter([CanBeNull] Predicate<IItem> filter)
        {
            _filter = filter;
        }
    }
}

/*
 * Turns structure-compose events into changes of utility sets and units in the drawing model.
 * Initialize subscribes three handlers to StructureComposeManager. Adding starts from the database
 * tables whose mapped object type has a UGO type id. The user picks a record from them, and
 * AddUtilityUnit creates a unit for it under a utility set. It marks both objects modified, raises
 * the created notification and saves. Removal asks for confirmation first.
 * ConvertTypicalUtilityToPersonal moves a standard set's single database reference into a unit
 * with count 1.
 */
using Prisarix.Acad;
using Prisarix.Acad.Events;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Net;
using Prisarix.Acad.StructureCompose;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Objects.Sets;
using Prisarix.Data;
using Prisarix.ModuleBase;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Localization;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.CAE
{
    [Component]
    public sealed class CaeUtilityService : CwComponent, ICaeUtilityService
    {
        readonly IDatabaseProxyComponent _databaseProxyComponent;
        readonly IUgoTypes _ugoTypes;
        readonly IObjectCreatorNotifier _objectCreatorNotifier;
        readonly IDbDataToObjectTypeDictionary _dbMapper;
        readonly IMessageBox _messageBox;

        public CaeUtilityService(IDatabaseProxyComponent databaseProxyComponent,
            IUgoTypes ugoTypes,
            IObjectCreatorNotifier objectCreatorNotifier, IDbDataToObjectTypeDictionary dbMapper, IMessageBox messageBox)
        {
            Guard.ThrowIf.Argument
                .IsNull(messageBox, nameof(messageBox));
            Guard.ThrowIf.Argument
                .IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
            Guard.ThrowIf.Argument
                .IsNull(ugoTypes, nameof(ugoTypes));
            Guard.ThrowIf.Argument
                .IsNull(objectCreatorNotifier, nameof(objectCreatorNotifier));
            Guard.ThrowIf.Argument
                .IsNull(dbMapper, nameof(dbMapper));
            _databaseProxyComponent = databaseProxyComponent;
            _ugoTypes = ugoTypes;
            _objectCreatorNotifier = objectCreatorNotifier;
            _dbMapper = dbMapper;
            _messageBox = messageBox;
        }

        public override void Initialize()
        {
            // Only the handlers' subscription happens here; the constructor just stores its
            // dependencies, so no events are handled until Initialize runs.
            StructureComposeManager.AddItem += AddDevice;
            StructureComposeManager.EraseItem += RemoveDevice;
            StructureComposeManager.AddUtilitySetItem += AddUtilitySet;
        }

        public void AddDevice(object sender, EventArgs args)
        {
            // Only an AcadUtilitySet gets a unit here; other objects are ignored.
            if (!(args is ObjectArg objArg)) return;
            if (!(objArg.ArgObject is IAcadObject obj)) return;
            var utilitySet = obj as AcadUtilitySet;
            if (utilitySet != null)
                AddNewUtilityUnit(utilitySet);
        }

        /// <summary>
        /// Returns false when no table qualifies, when the user makes no selection, or when the
        /// result is not an IDbObject; AddUtilitySet uses false to delete a set it has just
        /// created.
        /// </summary>
        private bool AddNewUtilityUnit(AcadUtilitySet globalUtilitySet)
        {
            var dbTypes = GetValidUtilityTables();
            if (dbTypes.Count == 0) return false;

            if (_databaseProxyComponent.TrySelectDbObjectFromTables(dbTypes,
                    null, null, out var newObj) == false) return false;

            if (!(newObj is IDbObject dbObj)) return false;

            
                var net = globalUtilitySet.Net;
                AddUtilityUnit(globalUtilitySet, dbObj, net);
            

            return true;
        }


        private List<Type> GetValidUtilityTables()
        {
            // Keeps a data type only if the mapper gives it an object type and that type has a UGO
            // id other than -1, since AddUtilityUnit later needs GetTypeId for it.
            return _dbMapper.GetDataTypeWhereObjectSupports<IDbSpecificationObject>().
                Where(x =>
                {
                    var objType = _dbMapper.ObjectType(x);
                    if (objType == null) return false;
                    return _ugoTypes.TryGetTypeId(objType) != -1;
                }).ToList();
        }

        /// <summary>
        /// Same flow as the private overload, but with tables supplied by the caller and no result
        /// reported.
        /// </summary>
        public void AddNewUtilityUnit(IAcadObject globalUtilitySet, List<Type> types)
        {
            if (types.Count == 0) return;

            if (_databaseProxyComponent.TrySelectDbObjectFromTables(types,
                    null, null, out var newObj) == false) return;

            if (!(newObj is IDbObject dbObj)) return;
            var net = globalUtilitySet.Net;
            AddUtilityUnit(globalUtilitySet, dbObj, net);
        }

        public void AddUtilityUnit(IAcadObject globalUtilitySet, IDbObject newObj, IAcadNet net, double specCount = 0)
        {
            // The unit is created on the same paper as its set.
            AcadUtilityUnit utilityUnit = net.ObjectFactory.CreateDo<AcadUtilityUnit>(globalUtilitySet.AcId.paperId);
            globalUtilitySet.AddChild(utilityUnit);
            // With the default specCount of 0, or any negative value, the unit keeps whatever
            // SpecCount it was created with; ConvertTypicalUtilityToPersonal passes 1.
            if (specCount > 0) utilityUnit.SpecCount = specCount;
            utilityUnit.UtilityTypeId = _ugoTypes.GetTypeId(_dbMapper.ObjectType(newObj));
            utilityUnit.DbId = newObj.DbId;
            utilityUnit.IsPropPageOpened = true;
            utilityUnit.Modify();
            globalUtilitySet.Modify();
            _objectCreatorNotifier.InvokeObjectsCreated(new[] { utilityUnit }, ObjectCreationMode.UserCreated);

            // Saving comes last, after the notification, so everything marked modified above is
            // written in one call.
            net.ModelObjects.SaveMeModifiedObjects();
        }


        /// <summary>
        /// Handles erase requests for utility units and sets only; all other objects pass through
        /// with Handled left unchanged.
        /// </summary>
        public void RemoveDevice(object sender, ObjectArg objArg)
        {
            if (!(objArg.ArgObject is IAcadObject obj))
                return;
            if (obj is AcadUtilityUnit || obj is AcadUtilitySet)
            {
                var progrssMassage = string.Format(CadToolwareLocalizationDictionary.ВнимАние2.GetLocalizedString(), obj.TitleName);
                if (_messageBox.Show(
                        progrssMassage,
                        StudioKitLocalizationDictionary.Предупреждение.GetLocalizedString(),
                        MessageBoxButton.YesNo, MessageBoxImage.Question) == DialogResult.Yes)
                {
                    if (obj is AcadUtilityUnit)
                    {
                        AcadUtilitySet globalUtilitySet = obj.ParentObject as AcadUtilitySet;
                        // Removing the only unit of a set deletes the whole set instead, so no
                        // empty set remains. For example, with Utilities.Count of 1 the parent is
                        // deleted; with 2 only the unit is.
                        if (globalUtilitySet != null && globalUtilitySet.Utilities.Count == 1)
                        {
                            globalUtilitySet.Delete();
                        }
                        else
                        {
                            obj.Delete();
                        }
                    }
                    else
                    {
                        obj.Delete();
                    }
                }

                // Marked handled whether the user answered Yes or No, so a No answer also ends the
                // erase request here.
                objArg.Handled = true;
            }
        }

        /// <summary>
        /// For an ICaePersonalUtilitySet, the unit goes into its first child utility set. If it has
        /// none, a set of its PersonalUtilityType is created first.
        /// </summary>
        private void AddUtilitySet(object sender, EventArgs args)
        {
            if (!(args is ObjectArg objArg)) return;
            if (!(objArg.ArgObject is IAcadObject obj)) return;
            if (!(obj is ICaePersonalUtilitySet personalUtilitySet)) return;
            var utilitySets = obj.GetChildren<AcadUtilitySet>();
            if (utilitySets.Count > 0)
            {
                AddNewUtilityUnit(utilitySets[0]);
            }
            else
            {
                var net = obj.Net;
                var globalUtilitySet =
                    obj.Net.ObjectFactory.CreateDo(personalUtilitySet.PersonalUtilityType, obj.AcId.paperId) as
                        AcadUtilitySet;
                if (globalUtilitySet == null) return;


                // The new set is attached to its owner only if a unit was actually added;
                // otherwise it is deleted so no empty set is left behind.
                if (!AddNewUtilityUnit(globalUtilitySet))
                {
                    globalUtilitySet.Delete();
                }
                else
                {
                    obj.AddChild(globalUtilitySet);
                }

                globalUtilitySet.Modify();
                obj.Modify();
                net.ModelObjects.SaveMeModifiedObjects();
            }
        }

        /// <summary>
        /// Like the creation branch of AddUtilitySet, but the set is always attached and saved
        /// before any unit exists, and null is returned only for objects that are not
        /// ICaePersonalUtilitySet.
        /// </summary>
        private AcadUtilitySet GetUtilitySet(IAcadObject obj)
        {
            if (!(obj is ICaePersonalUtilitySet personalUtilitySet)) return null;
            var utilitySets = personalUtilitySet.GetChildren<AcadUtilitySet>();
            if (utilitySets.Count > 0)
            {
                return utilitySets[0];
            }
            else
            {
                var net = obj.Net;
                var globalUtilitySet =
                    obj.Net.ObjectFactory.CreateDo(personalUtilitySet.PersonalUtilityType, obj.AcId.paperId) as
                        AcadUtilitySet;
                personalUtilitySet.AddChild(globalUtilitySet);
                globalUtilitySet.Modify();
                personalUtilitySet.Modify();
                net.ModelObjects.SaveMeModifiedObjects();
                return globalUtilitySet;
            }
        }

        public void ConvertTypicalUtilityToPersonal(IAcadObject obj)
        {
            // The object must be both a standard and a personal utility set, and must still have a
            // DbUtility to convert.
            if (!(obj is ICaeStandartUtilitySet utilitySet &&
                  obj is ICaePersonalUtilitySet personalUtilitySet)) return;

            if (utilitySet.DbUtility == null) return;
            var converted = false;
            try
            {
                var globalUtilitySet = GetUtilitySet(obj);

                // GetUtilitySet returns null here only if the object is not
                // ICaePersonalUtilitySet, which the check above already ruled out.
                if (globalUtilitySet == null) return;

                AddUtilityUnit(globalUtilitySet, utilitySet.DbUtility, obj.Net, specCount: 1);
                converted = true;
            }
            finally
            {
                // The standard reference is cleared and saved only once a unit has replaced it.
                if (converted)
                {
                    utilitySet.DbUtilityId = -1;
                    obj.SaveMe();
                }
            }
        }
    }
}

using JetBrains.Annotations;
using Prisarix.Data;
using Prisarix.Data.ExcelImpoter;
using Prisarix.Extensions;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Electrica.Localization;
using static Prisarix.OS;
using Prisarix.Studio.Core;
using Prisarix.ObjectLib.ESN.Db;
using ImportedObjectEditing = Prisarix.Data.ExcelImpoter.ImportedObjectEditing;

namespace Prisarix.Electrica.TechTask
{
    /// <summary>
    /// Imports technical equipment from a spreadsheet and lets the user accept or decline each new,
    /// changed or removed position before anything is applied to the project.
    /// </summary>
    sealed class AdvancedExcelTechTaskImporter : AdvancedExcelImporter
    {
        private readonly ITechTaskServiceR2 _techTaskServiceR2;

        [CanBeNull]
        private IEnumerable<TechnicalEquip> _existingEquip;

        /// <summary>
        /// Holds the pre-import values of fields the user has edited or resolved, keyed by the real
        /// object, so declined edits can be rolled back. Rebuilt on each ShowResult.
        /// </summary>
        private Dictionary<object, List<ImportConflictField>> ChangedFieldsCache;

        public AdvancedExcelTechTaskImporter(IItemType itemType)
            : base(itemType)
        {
            _techTaskServiceR2 = CwPlatform.ResolveNotNull<ITechTaskServiceR2>();
        }

        /// <summary>
        /// The existing equipment must be set before the base import runs, because
        /// CreateImportProfile reads it while building the profile.
        /// </summary>
        public void Import(IEnumerable<TechnicalEquip> existingEquip)
        {
            _existingEquip = existingEquip;
            Import();
        }

        public void ConfigureTemplates(IEnumerable<TechnicalEquip> existingEquip)
        {
            _existingEquip = existingEquip;
            ConfigureTemplates();
        }
        
        public override ImportProfileBase CreateImportProfile()
        {
            return new TechTaskImportProfile(ItemType, _existingEquip, this);
        }

        [CanBeNull]
        public TechTaskImportProfile TechImportProfile => ImportProfile as TechTaskImportProfile;

        protected override void ShowResult()
        {
            // The caches must exist before the window opens, since resolving and cancelling in the
            // dialog read and write them.
            CreateConflictFieldsCache();

            var window = new ImportedObjectEditing.EditImportedObjectsWindow(
                new ImportedObjectEditing.AdditionalResolveMenuAttribute(this), this, false);

            var roots = CreateRoots();
            window.SetData(roots);

            bool? result = window.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());

            // Removed entries that already existed get their original field values back, whether
            // the dialog was accepted or not. New entries have no original state, so they are
            // skipped here.
            TechImportProfile.ObjectsToImportCache.Keys.Where(k => k.Status.ObjectStatus != ImportObjectType.New && k.Removed).ForEach(RestoreObjectOriginalState);

            // ToList takes a snapshot so the cache can be changed inside the loop. Removed new and
            // deleted entries drop out here, so the accept step below neither adds nor deletes
            // them. Removed existing entries stay in the cache after their rollback.
            foreach (var key in TechImportProfile.ObjectsToImportCache.Keys.Where(k => k.Status.ObjectStatus != ImportObjectType.Update && k.Removed).ToList())
            {
                TechImportProfile.ObjectsToImportCache.Remove(key);
            }
            
            // Additions and deletions are applied only when the dialog returns true. A false or
            // null result leaves the project structure unchanged.
            if (result == true)
            {
                var newTEList = TechImportProfile.ObjectsToImportCache.Keys.Where(k => k.Status.ObjectStatus == ImportObjectType.New).ToList();

                if (newTEList.Any())
                {
                    AddNewTEs(newTEList);
                }

                var deletedTEList = TechImportProfile.ObjectsToImportCache.Keys.Where(k => k.Status.ObjectStatus == ImportObjectType.Deleted).ToList();

                if (deletedTEList.Any())
                {
                    DeleteTEs(deletedTEList);
                }
            }
            
            // The temporary list filled in CreateRoots lives only for the time the dialog is open,
            // so it is cleared on every exit path.
            if (_techTaskServiceR2.TeContainer.TempNotImportedTeList.Any())
            {
                _techTaskServiceR2.TeContainer.TempNotImportedTeList.Clear();
            }
        }

        private void DeleteTEs(IEnumerable<ImportedObject> deletedTeList)
        {
            foreach (var importedObject in deletedTeList)
            {
                var parent = importedObject.Object.Parent;
                // An entry without a parent is not attached to any container and is skipped.
                if (parent is null) continue;
            
                parent.Children.Remove(importedObject.Object);
            }
        }

        private void AddNewTEs(IEnumerable<ImportedObject> newTEList)
        {
            var board = _techTaskServiceR2.TeContainer.GetOrCreateNewDefaultBoard();
            foreach (var newTe in newTEList)
            {
                // Each new entry is appended to the end of the default board, so import order is
                // kept.
                board.Children.Insert(board.Children.Count, newTe.Object as TechnicalEquip);
            }
        }

        private List<ItemComposite> CreateRoots()
        {
            var removedTEContainer = new ItemCompositeSingleImage(ElectricaImages.Folder)
            { Text = LocalizationManagerExtension.GetLocalizedString(ElectricaCoreLocalizationDictionary._УдаленныеПозиции_) };

            var newTEContainer = new ItemCompositeSingleImage(ElectricaImages.Folder)
            { Text = LocalizationManagerExtension.GetLocalizedString(ElectricaCoreLocalizationDictionary._НовыеПозиции_) };

            var changedTEContainer = new ItemCompositeSingleImage(ElectricaImages.Folder)
            { Text = LocalizationManagerExtension.GetLocalizedString(ElectricaCoreLocalizationDictionary._ОбновленныеПозиции_) };

            // Replaces any earlier list, so only the new entries from this import are tracked as
            // not yet imported.
            _techTaskServiceR2.TeContainer.TempNotImportedTeList = new List<TechnicalEquip>();
            foreach (var importedObjData in TechImportProfile.ObjectsToImportCache)
            {
                switch (importedObjData.Key.Status.ObjectStatus)
                {
                    case ImportObjectType.New:
                        ((ICollection<IItem>)newTEContainer.Children).Add(importedObjData.Key);
                        _techTaskServiceR2.TeContainer.TempNotImportedTeList.Add((TechnicalEquip)(object)importedObjData.Key.Object);
                        break;
                    case ImportObjectType.Update:
                        ((ICollection<IItem>)changedTEContainer.Children).Add(importedObjData.Key);
                        break;
                    case ImportObjectType.Deleted:
                        ((ICollection<IItem>)removedTEContainer.Children).Add(importedObjData.Key);
                        break;
                    default:
                        // Any status other than New, Update or Deleted throws rather than leaving
                        // an entry out of the tree.
                        throw new ArgumentOutOfRangeException();
                }
            }

            var roots = new List<ItemComposite>();
            // Folders appear in the order removed, new, changed, and empty folders are left out of
            // the tree.
            AddRangeIfAny(removedTEContainer, roots);
            AddRangeIfAny(newTEContainer, roots);
            AddRangeIfAny(changedTEContainer, roots);
            return roots;
        }

        private void CreateConflictFieldsCache()
        {
            ConflictedFieldsCache = new Dictionary<object, List<ImportConflictField>>();
            ChangedFieldsCache = new Dictionary<object, List<ImportConflictField>>();

            // Conflicts are seeded only from the profile. Changed fields are added later, as the
            // user edits or resolves them.
            if (TechImportProfile.ObjectsToImportCache is null) return;
            
            foreach (var keyValuePair in TechImportProfile.ObjectsToImportCache)
            {
                foreach (var importConflictField in keyValuePair.Value)
                {
                    AddFieldToCache(keyValuePair.Key.Object, importConflictField, ConflictedFieldsCache);
                }
            }
        }

        private static void AddRangeIfAny(ItemComposite item, IList<ItemComposite> aggregateCollection)
        {
            if (item.Children.Any())
            {
                aggregateCollection.Add(item);
            }
        }
        
        public override void CancelImport(IItemComposite itemComposite)
        {
            var itemsToCancel = itemComposite.Children.OfType<ImportedObject>().ToList();
            foreach (var importedObject in itemsToCancel)
            {
                RestoreObjectOriginalState(importedObject);
            }
        }

        private void RestoreObjectOriginalState(ImportedObject importedObject)
        {
            // Conflicted values are restored first, then changed values. A field present in both
            // ends with its changed-cache old value.
            RestoreCachedFields(importedObject, ConflictedFieldsCache);
            RestoreCachedFields(importedObject, ChangedFieldsCache);
        }
        
        private void RestoreCachedFields(ImportedObject importedObject, Dictionary<object, List<ImportConflictField>> objFieldsCache)
        {
            if (!objFieldsCache.TryGetValue(importedObject.Object, out var cachedFields)) return;

            foreach (var importConflictField in cachedFields)
            {
                var itemProp = ItemType.ItemPropertes.FirstOrDefault(prp => prp.Name == importConflictField.DbFieldName);
                itemProp.SetStringValue(importedObject.Object, importConflictField.OldValue);
            }
        }

        protected internal override void RemoveConflictedFields(IEnumerable<IItem> objects, string conflictedField)
        {
            foreach (var item in objects)
            {
                RemoveConflictedFieldForRealObj(item, conflictedField);
            }
        }

        protected internal override void SaveCurrentFieldsValues(IEnumerable<ImportedObject> importedDataObjects, string fieldName)
        {
            foreach (var importedDataObject in importedDataObjects)
            {
                var realObj = importedDataObject.Object;
                
                // A field still in conflict already keeps its original value in the conflict
                // cache.
                if (ConflictedFieldsCache.TryGetValue(realObj, out var conflictedFields) && conflictedFields.Any(f => f.DbFieldName == fieldName))
                {
                    continue;
                }

                // A field already listed in the changed-field entries is skipped. The first recorded
                // value is kept, so repeated edits still roll back to the pre-import value.
                if (ChangedFieldsCache.TryGetValue(realObj, out var changedFields) && changedFields.Any(f => f.DbFieldName == fieldName))
                {
                    continue;
                }

                var itemProp = ItemType.ItemPropertes.FirstOrDefault(p => p.Name == fieldName);
                var conflictedField = new ImportConflictField { DbFieldName = fieldName, OldValue = itemProp.GetStringValue(realObj) };
                AddFieldToCache(realObj, conflictedField, ChangedFieldsCache);
            }
        }
        
        protected internal override void ResolveConflictedFieldForMultipleObject(IEnumerable<IItemObject> objList, System.ComponentModel.PropertyDescriptor property, bool useNewValue)
        {
            var itemProp = ItemType.ItemPropertes.FirstOrDefault(p => p.Name == property.Name);

            foreach (var obj in objList)
            {
                ResolveConflictedField(obj, itemProp, useNewValue);
            }
        }

        protected internal override void RemoveConflictedField(IItemObject itemObject, string conflictedField)
        {
            RemoveConflictedFieldForRealObj(itemObject.Object, conflictedField);
        }

        private void RemoveConflictedFieldForRealObj(object obj, string conflictedField)
        {
            // A resolved conflict moves to the changed cache, so its old value can still be
            // restored on cancel.
            var removedField = RemoveFieldFieldFromConflictedCache(obj, conflictedField);
            if (removedField != null)
            {
                AddFieldToCache(obj, removedField, ChangedFieldsCache);
            }

            var objToImport = TechImportProfile.ObjectsToImportCache.Keys.FirstOrDefault(k => k.Object == obj);
            if (objToImport != null && objToImport.Status.ObjectStatus == ImportObjectType.Update)
            {
                // The conflict flag is recomputed only for existing entries. This indexer requires
                // the object to have a conflict-cache entry.
                objToImport.Status.IsConflicted = HasAnyVisibleConflictedFields(obj, ConflictedFieldsCache[obj]);
            }
        }

        private ImportConflictField RemoveFieldFieldFromConflictedCache(object obj, string conflictedField)
        {
            if (!ConflictedFieldsCache.ContainsKey(obj)) return null;
            
            var conflictedFields = ConflictedFieldsCache[obj];
            var conflictedFieldToRemove = conflictedFields.FirstOrDefault(f => f.DbFieldName == conflictedField);
            if (conflictedFieldToRemove is null) return null;
            
            conflictedFields.Remove(conflictedFieldToRemove);
            return conflictedFieldToRemove;
        }

        protected internal override void ResolveConflictedField(IItemObject obj, IItemProperty itemProp, bool useNewValue)
        {
            // The object must have a conflict for this field; otherwise conflictedField is null.
            var conflictedField = ConflictedFieldsCache[obj.Object].FirstOrDefault(cf => cf.DbFieldName == itemProp.Name);
            if (useNewValue)
            {
                itemProp.SetStringValue(obj, conflictedField.NewValue);
            }
            else
            {
                itemProp.SetStringValue(obj, conflictedField.OldValue);
            }

            // Resolving removes the conflict, so it is not offered again and its old value moves
            // to the changed cache.
            RemoveConflictedField(obj, itemProp.Name);
        }

        protected override string ConfigTemplatePath => PathCombiner.Combine(CwPlatform.ResolveNotNull<IDirectories>().ProgramInstallation,
            "TechTaskImport", "TechTaskImportTemplate.config");
    }
}

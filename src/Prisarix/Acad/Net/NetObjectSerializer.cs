/*
 * Moves net objects between stored data records and in-memory objects. The public SaveObject and
 * LoadObject methods pick a path from the object's kind or the id's kind. Data objects go through
 * a data-object wrapper; wise objects go through a wise-object wrapper or the net's object-data
 * access. Both paths end in the overloads that run every property loader, then every children
 * loader, by index over an IDsData record. Wrappers come from the wise-object factory and are
 * handed back in finally blocks. A loaded object is added to the net's model repository, attached
 * to its id, synced bottom-up if it is a node, and then loaded.
 */
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Emit;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Objects;
using Prisarix.Cad.DataContainers;
using Prisarix.Platform;
using Prisarix.Platform.DbSyncronization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using System;
using System.Diagnostics;

namespace Prisarix.Acad.Net
{
    [Component]
    internal sealed class NetObjectSerializer : INetObjectSerializer
    {
        /// <summary>
        /// Resolves a record's DataName to the type info whose Loaders and ChildrenLoaders drive
        /// both saving and loading; also gives the type name written on joint nodes.
        /// </summary>
        private readonly IUgoDataBankComponent _ugoDataBankComponent;
        /// <summary>
        /// Source of the pooled data and wise wrappers, the id-kind checks and the handle lookups.
        /// </summary>
        private readonly IWoFactory _woFactory;
        private readonly INetObjectInstanceFactory _netObjectInstanceFactory;
        private readonly IWoDataSettings _woDataSettings;
        /// <summary>
        /// Supplies a per-type strategy that runs after a node and its children are loaded.
        /// </summary>
        private readonly IDbSyncStrategyManager _strategyManager;

        public NetObjectSerializer(IUgoDataBankComponent ugoDataBankComponent,
            IWoFactory woFactory,
            INetObjectInstanceFactory netObjectInstanceFactory,
            IWoDataSettings woDataSettings, IDbSyncStrategyManager strategyManager			)
        {
            Guard.ThrowIf.Argument.IsNull(woDataSettings, nameof(woDataSettings));
            Guard.ThrowIf.Argument.IsNull(woFactory, nameof(woFactory));
            Guard.ThrowIf.Argument.IsNull(ugoDataBankComponent, nameof(ugoDataBankComponent));
            Guard.ThrowIf.Argument.IsNull(strategyManager, nameof(strategyManager));
            _ugoDataBankComponent = ugoDataBankComponent;
            _woFactory = woFactory;
            _netObjectInstanceFactory = netObjectInstanceFactory;
            _woDataSettings = woDataSettings;
            _strategyManager = strategyManager;
		}

        /// <summary>
        /// The two checks are independent, so an object that were both AcadData and AcadNode would
        /// be saved along both paths.
        /// </summary>
        public void SaveObject(IAcadObject obj, bool deepSave, int paperId)
        {
            if (obj is AcadData)
                SaveDoObject(obj.AcId, obj, deepSave, paperId);

            if (obj is AcadNode node)
                SaveWoObject(obj.AcId, node, deepSave, paperId);

        }

        /// <summary>
        /// Returns null when the id is null, is of neither kind, or loading gives nothing; the
        /// data-object check is tried before the wise-object check.
        /// </summary>
        public IAcadObject LoadObject(IAcadNet net, GlobalId id)
        {
            IAcadObject obj = null;
            if (IsDataObject(id))
            {
                obj = LoadDoObject(id, net);
            }
            else
            {
                if (IsWiseObject(id))
                {
                    // A wise load whose result is not an IAcadNode becomes null here, so the
                    // method returns null.
                    obj = LoadWoObject(id, net) as IAcadNode;
                }
            }
            if (obj == null) return null;
            // The object is attached to its id before the sync strategies and Load, so both work
            // on the attached object.
            obj.Attach(id);
            if (obj is IAcadNode acadNode)
            {
                // Only nodes run sync strategies; data objects go straight to Load.
                SyncOnLoadOperation(obj);
			}
            obj.Load();
            return obj;
        }

        /// <summary>
        /// Recurses depth-first, so every non-null child in ContentList is synced before its
        /// parent; a type with no registered strategy is skipped by the null-conditional call.
        /// </summary>
        private void SyncOnLoadOperation(IAcadObject loadedObj)
		{
            foreach (IAcadObject child in loadedObj.ContentList)
            {
                if (child == null) continue;
                SyncOnLoadOperation(child);
			}
            var strategy = _strategyManager.GetStrategy(loadedObj.GetType());
            strategy?.Run(loadedObj);
        }

        private bool IsDataObject(GlobalId id)
        {
            // A null id is rejected before the factory is asked.
            if (id.IsNull) return false;
            if (_woFactory.IsDataObject(id)) return true;
            return false;
        }

        private bool IsWiseObject(GlobalId id)
        {
            if (id.IsNull) return false;
            if (_woFactory.IsWiseObject(id)) return true;
            return false;
        }

        /// <summary>
        /// Used when a wise object has no data record. A node becomes a joint of the configured
        /// joint data type, gets that type's name as its data type and is deep-saved at once. Any
        /// other wise object becomes the node class chosen by InstantiateAcadNode and is only
        /// registered with the net.
        /// </summary>
        private IAcadNode LoadWoObjectWithEmptyDoDrive(IWsWoWrapper wo, IAcadNet net)
        {
            IAcadNode acadObj;
            if (wo.IsNode())
            {
                Type type = _woDataSettings.GetJointDataType();
                var joclAcadObj = _netObjectInstanceFactory.CreateInstance(net, type) as AcadJoint;
                joclAcadObj.AcId = wo.GlbId;
                // The data type is set before the deep save below, which writes wo.DsData through
                // the joint type's loaders.
                wo.SetDataType(_ugoDataBankComponent.GetTypeName(type));
                acadObj = joclAcadObj;
                ((IModelRepositoryInternal)net.ModelObjects).AddNetNode(acadObj);
                joclAcadObj.Attach(wo);
                SaveObject(wo.DsData, joclAcadObj, true, joclAcadObj.AcId.paperId);
            }
            else
            {
                acadObj = InstantiateAcadNode(wo, net);
                acadObj.AcId = wo.GlbId;
                ((IModelRepositoryInternal)net.ModelObjects).AddNetNode(acadObj);
            }
            return acadObj;
        }

        /// <summary>
        /// Maps the wise-object type to a node class. Descr maps to a text element only for the
        /// TextElement class; every other case, including other Descr objects, falls through to a
        /// plain AcadNode.
        /// </summary>
        private IAcadNode InstantiateAcadNode(IWoWorker wo, IAcadNet net)
        {
            switch (wo.WoType)
            {
                case WiseObjectType.AttribText:
                    return new AcadAttributeNote(net);
                case WiseObjectType.Complex:
                    return new AcadComplex(net);
                case WiseObjectType.Descr:
                    if (wo.WoClass == ClassType.TextElement)
                        return new AcadTextElement(net);
                    break;
                case WiseObjectType.Block:
                    return new AcadBlockObject(net);
            }
            return new AcadNode(net);
        }

        /// <summary>
        /// Opens a pooled data wrapper on the id and builds the object from its record, with
        /// AcadDataMock as the fallback type. It takes the parent id from the record's ParentId on
        /// the same paper. Any error is logged and gives null.
        /// </summary>
        private AcadData LoadDoObject(GlobalId id, IAcadNet net)
        {
            if (id.IsNull) return null;
            IWsDoWrapper doWrap = null;
            var woFactory = _woFactory;
            try
            {
                doWrap = woFactory.GetWsDoWrapper();
                doWrap.WorkWith(id);
                doWrap.Open();
                try
                {
                    IAcadObject obj = LoadObject(id, doWrap.DsData, typeof(AcadDataMock), net);
                    if (obj is AcadObject acadObj)
                    {
                        acadObj.ParentObjectId = new GlobalId
                        {
                            handle = doWrap.DsData.ParentId,
                            paperId = id.paperId
                        };
                    }
                    // Close runs once on each path: here on success, or after the catch below on
                    // failure.
                    doWrap.Close();
                    return obj as AcadData;
                }
                catch (Exception e1)
                {
                    Prisarix.Studio.Utils.ExceptionLogger.Log(e1);
                    Trace.WriteLine(e1.ToString());
                }
                doWrap.Close();
            }
            finally
            {
                // Returns the wrapper to the factory even when getting, opening or closing it
                // throws.
                woFactory.FreeWsDoWrapper(doWrap);
            }
            return null;
        }

        /// <summary>
        /// Without a data record the object comes from LoadWoObjectWithEmptyDoDrive; otherwise it
        /// is built from the record, with AcadNodeMock as the fallback type.
        /// </summary>
        private object LoadWoObject(GlobalId id, IAcadNet net)
        {
            if (id.IsNull) return null;
            object acadObj = null;
            // Stays null unless the node has a complex owner; it is read again after the wrapper
            // is freed.
            GlobalId owner = new GlobalId();
            IWsWoWrapper woWrap = null;
            var woFactory = _woFactory;
            try
            {
                woWrap = woFactory.GetWsWoWrapper();
                woWrap.WorkWith(id);
                woWrap.Open();
                try
                {
                    if (woWrap.DsData == null)
                    {
                        acadObj = LoadWoObjectWithEmptyDoDrive(woWrap, net);
                    }
                    else
                    {
                        acadObj = LoadObject(id, woWrap.DsData, typeof(AcadNodeMock), net);
                        if (acadObj is AcadNode acadNode)
                        {
                            var complexOwner = woWrap.ComplexOwner;
							if (!complexOwner.IsNull)
							{
								// The owner's object id is turned into a handle and paired with
								// this object's paper id, so the complex owner id and the parent
								// id both point at the owner.
								owner.handle = _woFactory.GetHandleById(complexOwner);
								owner.paperId = id.paperId;
                                acadNode.ComplexOwnerId = owner;
                                acadNode.ParentObjectId = owner;
							}
							else
							{
                                // Without an owner, both ids are reset to an empty GlobalId.
                                acadNode.ParentObjectId = acadNode.ComplexOwnerId = new GlobalId();
							}
                        }
                    }
                }
                catch (Exception e1)
                {
                    Prisarix.Studio.Utils.ExceptionLogger.Log(e1);
                    Trace.WriteLine(e1.ToString());
                }
                finally
                {
                    woWrap.Close();
                }
            }
            finally
            {
                woFactory.FreeWsWoWrapper(woWrap);
            }
            // The owner is opened only after this object's wrapper has been closed and freed.
            if (!owner.IsNull)
                net.OpenObject(owner);
            return acadObj;
        }

        /// <summary>
        /// Writes the object's properties into its data record, then stores the parent handle back
        /// in the record; failures are logged, not thrown.
        /// </summary>
        private void SaveDoObject(GlobalId id, IAcadObject obj, bool deepSave, int paperId)
        {
            if (id.IsNull) return;
            IWsDoWrapper doWrap = null;
            IWoFactory woFactory = _woFactory;
            try
            {
                doWrap = woFactory.GetWsDoWrapper();
                doWrap.WorkWith(id);
                doWrap.Open();
                try
                {
                    if (doWrap.DsData != null)
                    {
                        SaveObject(doWrap.DsData, obj, deepSave, paperId);
                    }
                    if (obj is AcadObject acadObj)
                    {
                        doWrap.DsData.ParentId = acadObj.ParentObjectId.handle;
                    }
                }
                catch (Exception e1)
                {
                    Prisarix.Studio.Utils.ExceptionLogger.Log(e1);
                    Trace.WriteLine(e1.ToString());
                }
                doWrap.Close();
            }
            finally
            {
                woFactory.FreeWsDoWrapper(doWrap);
            }
        }

        /// <summary>
        /// Saves through the net's object-data access, which the using block disposes. After the
        /// record is written, the node's own OnSave receives the same access.
        /// </summary>
        private void SaveWoObject(GlobalId id, IAcadNode obj, bool deepSave, int paperId)
        {
            if (id.IsNull) return;
            using (IObjectData od = obj.Net.ObjectDataAccess.GetObjectDataAccess(obj.AcId))
                try
                {
                    if (od.DsData != null)
                    {
                        SaveObject(od.DsData, obj, deepSave, paperId);
                    }
                    obj.OnSave(od);
                }
                catch (Exception e1)
                {
                    Prisarix.Studio.Utils.ExceptionLogger.Log(e1);
                    Trace.WriteLine(e1.ToString());
                }
        }

        /// <summary>
        /// Looks up the type info by the record's DataName and returns without writing when there
        /// is none. Each loader gets a PropertySerializeData holding its own index i, so property
        /// loader 0 and children loader 0 both receive index 0. SerializationInProgress is cleared
        /// in finally even if a loader throws, and any error is logged, not rethrown.
        /// </summary>
        public void SaveObject(IDsData db, object obj, bool deepSave, int paperId)
        {
            try
            {
                var typeInfo = _ugoDataBankComponent.GetUgoTypeByName(db.DataName);
                if (typeInfo == null) return;
                
                var p = obj as IAcadObject;
                try
                {
                    if (p != null) p.SerializationInProgress = true;
                    for (int i = 0; i < typeInfo.Loaders.Length; i++)
                    {
                        typeInfo.Loaders[i].SaveValue(new PropertySerializeData(db, i, obj, paperId), deepSave);
                    }
                    for (int i = 0; i < typeInfo.ChildrenLoaders.Length; i++)
                    {
                        typeInfo.ChildrenLoaders[i].SaveValue(new PropertySerializeData(db, i, obj, paperId), deepSave);
                    }
                }
                finally
                {
                    if (p != null) p.SerializationInProgress = false;
                }
                // Reached only when every loader has finished without throwing.
                db.UpdateExistingFarLinks();
                
            }
            catch (Exception e1)
            {
                Prisarix.Studio.Utils.ExceptionLogger.Log(e1);
                Trace.WriteLine(e1.ToString());
            }
        }

        /// <summary>
        /// Unlike the internal overload, an unknown DataName here throws instead of falling back.
        /// </summary>
        public void LoadObject(object obj, int paperId, IDsData db, IAcadNet net)
        {
            var typeInfo = _ugoDataBankComponent.GetUgoTypeByName(db.DataName);
            if (typeInfo == null)
                throw new ArgumentNullException("Can't find typeInfo for " + db.DataName);
            LoadObject(obj, paperId, db, net, typeInfo);
        }

        /// <summary>
        /// With a known DataName, the instance is created from the type info's Type and its
        /// properties are loaded. Otherwise objType is created with a localized title and nothing
        /// loaded. It throws when objType gives no IAcadObject.
        /// </summary>
        internal object LoadObject(int paperId, IDsData db, Type objType, IAcadNet net)
        {
            object obj;
            var typeInfo = _ugoDataBankComponent.GetUgoTypeByName(db.DataName);
            if (typeInfo != null)
            {
                obj = _netObjectInstanceFactory.CreateInstance(net, typeInfo.Type);
                LoadObject(obj, paperId, db, net, typeInfo);
            }
            else
            {
                if (!(_netObjectInstanceFactory.CreateInstance(net, objType) is IAcadObject acadObj))
                    throw new Exception("Could not create objEnab for objType = " + objType);
                acadObj.TitleName = Localization.CadToolwareLocalizationDictionary.Энейблер.GetLocalizedString();
                obj = acadObj;
            }
            return obj;
        }

        /// <summary>
        /// A result that is not an IAcadObject gives null; otherwise the id is set and the object
        /// is added to the net's repository before the caller attaches and loads it.
        /// </summary>
        private IAcadObject LoadObject(GlobalId id, IDsData db, Type objType, IAcadNet net)
        {
            object obj = LoadObject(id.paperId, db, objType, net);
            if (!(obj is IAcadObject acadObj)) return null;
            acadObj.AcId = id;
            ((IModelRepositoryInternal)net.ModelObjects).AddNetNode(acadObj);
            return acadObj;
        }

        /// <summary>
        /// Mirrors the save loops: property loaders first, then children loaders, each by index,
        /// with SerializationInProgress set meanwhile and cleared in finally. Exceptions reach the
        /// caller.
        /// </summary>
        private  void LoadObject(object obj, int paperId, IDsData db, IAcadNet net, UgoTypeInfo typeInfo)
        {
            var p = obj as IAcadObject;
            try
            {
                if (p != null) p.SerializationInProgress = true;
                for (int i = 0; i < typeInfo.Loaders.Length; i++)
                {
                    typeInfo.Loaders[i].LoadValue(new PropertySerializeData(db, i, obj, paperId), net);
                }
                for (int i = 0; i < typeInfo.ChildrenLoaders.Length; i++)
                {
                    typeInfo.ChildrenLoaders[i].LoadValue(new PropertySerializeData(db, i, obj, paperId), net);
                }
            }
            finally
            {
                if (p != null)
                    p.SerializationInProgress = false;
            }
        }
    }
}

/*
 * Creates CAD wrapper objects: complexes, dimension fields, elements, fittings, connectors,
 * contours, block sets and text. Most methods follow one sequence. They get a new wrapper from the
 * injected factory and call Create with an object kind, a class type, a type id and up to two
 * object ids. If the code is not ecOk they dispose the wrapper and return null; otherwise they
 * Open it, set properties or the data type, and Close it. Data type names come from the type
 * registry by id and are applied through the worker's SetDataType. Types registered with
 * AddRotationModeType decide whether CreateObject switches element rotation on while it draws.
 */
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ModuleBase;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System;
using Prisarix.Utils.Point3d;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using static Prisarix.Common.Guard.Guard;

namespace Prisarix.Acad.Module;

using PrisarixWoWorker = Prisarix.Acad.IWoWorker;

	/// <summary>
	/// The wo creator component.
	/// </summary>
	[Component]
	internal sealed class WoCreatorComponent : CwComponent, IWoCreatorComponent
    {
	    /// <summary>
	    /// The _ugo type mgr.
	    /// </summary>
	    private readonly IUgoTypes _ugoTypes;

	    /// <summary>
	    /// The _acad services wo factory.
	    /// </summary>
	    private readonly IWoFactory _acadServicesWoFactory;

	    /// <summary>
	    /// The _wo ugo manager.
	    /// </summary>
	    private readonly IWoUgoManager _woUgoManager;

	    /// <summary>
	    /// The _rotation mode types
	    /// </summary>
	    private readonly List<Type> _rotationModeTypeList = new List<Type>();


	    /// <summary>
	    /// The _cw cad draw manager.
	    /// </summary>
	    private readonly ICwCadDrawManager _cwCadDrawManager;

	    /// <summary>
	    /// The _wo data settings.
	    /// </summary>
	    private readonly IWoDataSettings _woDataSettings;

	    /// <summary>
	    /// The _room contour breaker mgr.
	    /// </summary>
	    private readonly IWsRoomContourBreakerMgr _roomContourBreakerMgr;

	    /// <summary>
	    /// Initializes a new instance of the <see cref="WoCreatorComponent"/> class.
	    /// </summary>
	    /// <param name="ugoTypes">
	    /// The ugo types.
	    /// </param>
	    /// <param name="acadServicesWoFactory">
	    /// The acad services wo factory.
	    /// </param>
	    /// <param name="woUgoManager">
	    /// The wo ugo manager.
	    /// </param>
	    /// <param name="cwCadDrawManager">
	    /// The cw cad draw manager.
	    /// </param>
	    /// <param name="woDataSettings">
	    /// The wo data settings.
	    /// </param>
	    /// <param name="roomContourBreakerMgr">
	    /// The room contour breaker mgr.
	    /// </param>
	    public WoCreatorComponent(
		    IUgoTypes ugoTypes,
		    IWoFactory acadServicesWoFactory,
		    IWoUgoManager woUgoManager,
		    ICwCadDrawManager cwCadDrawManager,
		    IWoDataSettings woDataSettings,
		    IWsRoomContourBreakerMgr roomContourBreakerMgr)
	    {
		    // Every dependency is checked before any field is assigned, so a null argument fails
		    // here rather than at first use.
		    ThrowIf.Argument.IsNull(roomContourBreakerMgr, nameof(roomContourBreakerMgr));
		    ThrowIf.Argument.IsNull(woDataSettings, nameof(woDataSettings));
		    ThrowIf.Argument.IsNull(ugoTypes, nameof(ugoTypes));
		    ThrowIf.Argument.IsNull(acadServicesWoFactory, nameof(acadServicesWoFactory));
		    ThrowIf.Argument.IsNull(woUgoManager, nameof(woUgoManager));
		    ThrowIf.Argument.IsNull(cwCadDrawManager, nameof(cwCadDrawManager));

		    this._ugoTypes = ugoTypes;
		    this._acadServicesWoFactory = acadServicesWoFactory;
		    this._woUgoManager = woUgoManager;
		    this._cwCadDrawManager = cwCadDrawManager;
		    this._woDataSettings = woDataSettings;
		    this._roomContourBreakerMgr = roomContourBreakerMgr;
	    }

	    /// <summary>
	    /// Entries are only tested with Any and IsAssignableFrom in CreateObject, so registering a
	    /// base type or interface covers every element type derived from it, and duplicates change
	    /// nothing.
	    /// </summary>
	    public void AddRotationModeType(Type rotationType)
	    {
		    _rotationModeTypeList.Add(rotationType);
	    }

	    /// <summary>
	    /// Gets the WoDataSettings.
	    /// </summary>
	    public WoDataCreatorInfo WoDataSettings => this._woDataSettings.WoDataSettings;

	    #region Implementation of IWoCreatorComponent


	    public IWsWoWrapper CreateEmptyComplex(int typeId)
	    {
		    // The complex gets neither a view id nor a second id and is not drawn, and no data
		    // type is applied.
		    var result = this._acadServicesWoFactory.NewWsWoWrapper();
		    var code = result.Create(WiseObjectType.wiseComplex, ClassType.wcComplex, typeId, ObjectId.Null, ObjectId.Null);
		    // A failed Create only disposes the wrapper, with no Delete, and the caller gets null.
		    if (code != ErrCode.ecOk)
		    {
			    result.Dispose();
			    return null;
		    }

		    return result;
	    }

	    /// <summary>
	    /// Создает объект "РазмерноеПоле".
	    /// </summary>
	    /// <param name="typeId"> Ид типа объекта. </param>
	    /// <returns> Объект "РазмерноеПоле" или null. </returns>
	    public IWsWoWrapper CreateDotField(int typeId)
	    {
		    var result = this._acadServicesWoFactory.NewWsWoWrapper();
		    var code = result.Create(
			    WiseObjectType.wiseDot, ClassType.wcDotField, typeId, ObjectId.Null, ObjectId.Null);
		    if (code != ErrCode.ecOk)
		    {
			    result.Dispose();
			    return null;
		    }

		    // The data type is applied between Open and Close, the bracket every method here uses
		    // around wrapper changes. The field is not drawn.
		    result.Open();
		    this.AddWoDataByDataId(result, typeId);
		    result.Close();

		    return result;
	    }

	    public IWsWoWrapper CreateEmptyObject(ObjectId viewId, Type objType)
	    {
		    try
		    {
			    // The registry id of objType becomes the object's type id, and viewId is passed as
			    // the first object id to Create.
			    var typeId = this._ugoTypes.GetTypeId(objType);

			    var result = this._acadServicesWoFactory.NewWsWoWrapper();
			    var res = result.Create(WiseObjectType.wiseElement, ClassType.wcElement, typeId, viewId, ObjectId.Null);
			    if (res != ErrCode.ecOk)
			    {
				    result.Dispose();
				    return null;
			    }

			    // WorkWith is called with the wrapper's own GlbId right after a successful Create.
			    // The element and fitting paths do this, while the connector, contour, block and
			    // text paths do not.
			    result.WorkWith(result.GlbId);

			    result.Open();
			    // Ids of zero or below skip the data step. AddWoDataByDataId itself skips only
			    // negative ids, so an id of 0 is skipped here but would be looked up there.
			    if (typeId > 0)
			    {
				    this.AddWoDataByUgoData(result, typeId);
			    }

			    result.Close();

			    return result;
		    }
		    catch (Exception ex)
		    {
			    // Any exception in the creation path is logged and traced, and the caller receives
			    // null instead of an exception.
			    ExceptionLogger.Log(ex);
			    Trace.WriteLine(ex.ToString());
		    }

		    return null;
	    }

	    public IWsWoWrapper CreateEmptyObject(WoUgoData ugoData)
	    {
		    var woUgoId = new ObjectId();
		    try
		    {
			    // The return code of GetUgoId is not consulted; only whether the out id is null
			    // decides whether to go on. A null id returns before any wrapper is made.
			    this._woUgoManager.GetUgoId(out woUgoId, ugoData.FileName, ugoData.UgoName);

			    if (woUgoId.IsNull)
			    {
				    return null;
			    }

			    var result = this._acadServicesWoFactory.NewWsWoWrapper();

			    ErrCode res;
			    // Both branches pass the resolved UGO id as the first object id. Only the object
			    // kind and class type differ.
			    if (!ugoData.UgoComplex)
			    {
				    res = result.Create(WiseObjectType.wiseElement, ClassType.wcElement, ugoData.UgoElemTypeId, woUgoId, ObjectId.Null);
			    }
			    else
			    {
				    res = result.Create(
					    WiseObjectType.wiseComplex, ClassType.wcComplex, ugoData.UgoElemTypeId, woUgoId, ObjectId.Null);
			    }

			    if (res != ErrCode.ecOk)
			    {
				    result.Dispose();
				    return null;
			    }

			    result.WorkWith(result.GlbId);

			    result.Open();
			    if (!ugoData.UgoComplex)
			    {
				    // ModifierBehaivior is copied only for plain elements. IsStretch below is set
				    // in both branches.
				    result.WoElement.ModifierBehaivior = ugoData.UgoModifier;
			    }

			    if (ugoData.UgoElemTypeId > 0)
			    {
				    this.AddWoDataByUgoData(result, ugoData.UgoElemTypeId);
			    }

			    result.WoElement.IsStretch = ugoData.IsStretch;
			    result.Close();

			    return result;
		    }
		    catch (Exception ex)
		    {
			    ExceptionLogger.Log(ex);
			    Trace.WriteLine(ex.ToString());
		    }

		    return null;
	    }

	    /// <summary>
	    /// This follows the same steps as CreateEmptyObject(WoUgoData), then draws the object and
	    /// may switch rotation mode on for the draw.
	    /// </summary>
	    public IWsWoWrapper CreateObject(WoUgoData ugoData)
	    {
		    var woUgoId = new ObjectId();
		    try
		    {
			    // Unlike CreateEmptyObject, a null UGO id is not rejected here and goes straight
			    // to Create, whose error code decides.
			    var code = this._woUgoManager.GetUgoId(out woUgoId, ugoData.FileName, ugoData.UgoName);

			    var result = this._acadServicesWoFactory.NewWsWoWrapper();

			    ErrCode res;
			    if (!ugoData.UgoComplex)
			    {
				    var orcType = ClassType.wcElement;
				    // A type id equal to the settings' FittDataId keeps the wiseElement kind but
				    // uses the wcComplex class, the same pair AddFitting uses. For example, with
				    // FittDataId 12 and UgoElemTypeId 12 the object is created as
				    // wiseElement/wcComplex.
				    if (WoDataSettings.FittDataId == ugoData.UgoElemTypeId)
				    {
					    orcType = ClassType.wcComplex;
				    }


				    res = result.Create(WiseObjectType.wiseElement, orcType, ugoData.UgoElemTypeId, woUgoId, ObjectId.Null);
			    }
			    else
			    {
				    res = result.Create(
					    WiseObjectType.wiseComplex, ClassType.wcComplex, ugoData.UgoElemTypeId, woUgoId, ObjectId.Null);
			    }

			    if (res != ErrCode.ecOk)
			    {
				    result.Dispose();
				    return null;
			    }

			    result.WorkWith(result.GlbId);

			    result.Open();
			    if (!ugoData.UgoComplex)
			    {
				    result.WoElement.ModifierBehaivior = ugoData.UgoModifier;
			    }

			    if (ugoData.UgoElemTypeId > 0)
			    {
				    this.AddWoDataByUgoData(result, ugoData.UgoElemTypeId);
			    }

			    result.WoElement.IsStretch = ugoData.IsStretch;
			    result.Close();

			    try
			    {
				    #region установка режима вращения

				    // An id of -1 skips the type lookup, so rotation stays off for that draw.
				    if (ugoData.UgoElemTypeId != -1)
				    {
					    var elemType = this._ugoTypes.GetTypeById(ugoData.UgoElemTypeId);
					    // Rotation is switched on only when the registry returns a type and that
					    // type is assignable to at least one registered rotation-mode type.
					    if (elemType != null && _rotationModeTypeList.Any(x => x.IsAssignableFrom(elemType)))
					    {
						    this._cwCadDrawManager.SwitchElemRotationOn();
					    }
				    }

				    #endregion установка режима вращения

				    // A failed draw deletes the created object and disposes the wrapper before
				    // returning null.
				    if (result.Draw(result.ObjId) != ErrCode.ecOk)
				    {
					    result.Delete();
					    result.Dispose();
					    return null;
				    }
			    }
			    catch (Exception)
			    {
				    // The object is deleted and disposed, and the exception is rethrown. The outer
				    // catch then logs it and returns null.
				    result.Delete();
				    result.Dispose();
				    throw;
			    }
			    finally
			    {
				    // Rotation is switched off in every case once this block starts, even when it
				    // was never switched on, so the mode does not outlast the draw attempt.
				    this._cwCadDrawManager.SwitchElemRotationOff();
			    }

			    return result;
		    }
		    catch (Exception ex)
		    {
			    ExceptionLogger.Log(ex);
			    Trace.WriteLine(ex.ToString());
		    }

		    return null;
	    }

	    public IWsWoWrapper AddFitting(bool isDraw, WoUgoData ugoData)
	    {
		    var typeId = ugoData.UgoElemTypeId;
		    var name = ugoData.UgoName;
		    // Each UGO file is searched for the name in turn, and the search stops at the first
		    // file whose GetUgoId returns ecOk.
		    this._woUgoManager.GetUgoFiles(out var files);

		    var woUgoId = ObjectId.Null;
		    foreach (var file in files)
		    {
			    var code = this._woUgoManager.GetUgoId(out woUgoId, file, name);
			    if (code == ErrCode.ecOk)
			    {
				    break;
			    }
		    }

		    // If no file succeeds, woUgoId holds whatever the last call wrote. With an empty file
		    // list it stays Null and the method returns null.
		    if (woUgoId.IsNull)
		    {
			    return null;
		    }

		    var result = this._acadServicesWoFactory.NewWsWoWrapper();
		    // A fitting uses the wiseElement kind with the wcComplex class and has no second
		    // object id.
		    var res = result.Create(WiseObjectType.wiseElement, ClassType.wcComplex, typeId, woUgoId, ObjectId.Null);
		    if (res != ErrCode.ecOk)
		    {
			    result.Dispose();
			    return null;
		    }

		    result.WorkWith(result.GlbId);

		    result.Open();
		    this.AddWoDataByDataId(result, typeId);
		    result.Close();

		    // Drawing is optional here and happens after the data type is set. A failed draw
		    // deletes and disposes the object.
		    if (isDraw && result.Draw(result.ObjId) != ErrCode.ecOk)
		    {
			    result.Delete();
			    result.Dispose();
			    return null;
		    }

		    return result;
	    }

	    public IWsWoWrapper CreateConnector(Type objType, bool isDrawMode)
	    {
		    var typeId = this._ugoTypes.GetTypeId(objType);

		    var result = this._acadServicesWoFactory.NewWsWoWrapper();
		    // A connector is drawn before its data type is set, the reverse of the AddFitting
		    // order. With isDrawMode false it is never drawn.
		    var res = result.Create(WiseObjectType.wiseConcentr, ClassType.wcConcentr, typeId, ObjectId.Null, ObjectId.Null);
		    if (res != ErrCode.ecOk)
		    {
			    result.Dispose();
			    return null;
		    }

		    if (isDrawMode && result.Draw(result.ObjId) != ErrCode.ecOk)
		    {
			    result.Delete();
			    result.Dispose();
			    return null;
		    }

		    result.Open();
		    this.AddWoDataByDataId(result, typeId);
		    result.Close();

		    return result;
	    }

	    public IWsWoWrapper AddCurveConnector(ObjectId selectedCurve)
	    {
		    // The type id comes from the settings' ConnDataId rather than a caller, and the
		    // selected curve is passed as the first object id to Create.
		    var typeId = WoDataSettings.ConnDataId;

		    var result = this._acadServicesWoFactory.NewWsWoWrapper();
		    var res = result.Create(WiseObjectType.wiseConcentr, ClassType.wcCurveConcentr, typeId, selectedCurve, ObjectId.Null);
		    if (res != ErrCode.ecOk)
		    {
			    result.Dispose();
			    return null;
		    }

		    // A curve connector is always drawn, and the data type is applied only after the draw
		    // succeeds.
		    if (result.Draw(result.ObjId) != ErrCode.ecOk)
		    {
			    result.Delete();
			    result.Dispose();
			    return null;
		    }

		    result.Open();
		    this.AddWoDataByDataId(result, typeId);
		    result.Close();

		    return result;
	    }

	    public IWsWoWrapper CreateContour(string dataTypeName, int typeId, bool byUserInput = true)
	    {
		    var result = this._acadServicesWoFactory.NewWsWoWrapper();
		    var res = result.Create(WiseObjectType.wiseContour, ClassType.wcKontour, typeId, ObjectId.Null, ObjectId.Null);
		    if (res != ErrCode.ecOk)
		    {
			    result.Dispose();
			    return null;
		    }

		    result.Open();
		    // The circle flag is saved and forced to false while the contour shape is created,
		    // then restored afterwards.
		    var isCircle = result.WoContour.ContourIsCircle;

		    result.WoContour.ContourIsCircle = false;
		    result.Close();

		    // When byUserInput is false, res still holds the ecOk from Create, so the contour is
		    // kept without a custom shape.
		    if (byUserInput)
		    {
			    res = this._roomContourBreakerMgr.CreateCustomContour(result.GlbId);
		    }

		    // The flag is restored before res is checked, so the object carries its original value
		    // even on the failure path that deletes it.
		    result.Open();
		    result.WoContour.ContourIsCircle = isCircle;
		    result.Close();

		    if (res != ErrCode.ecOk)
		    {
			    result.Delete();
			    result.Dispose();
			    return null;
		    }

		    result.Open();
		    ((PrisarixWoWorker)result).SetDataType(dataTypeName);
		    result.Close();

		    return result;
	    }

	    public IWsWoWrapper CreateBlockObject(
		    string dataTypeName,
		    int typeId,
		    List<string> blockNames,
		    List<ObjectId> blockIds,
		    List<ObjectId> blockDatas,
		    List<Point3d> blockPositions)
	    {
		    // Null arguments throw. Lists of unequal length are not checked here but matter inside
		    // CreateBlocks.
		    ThrowIf.Argument.IsNull(dataTypeName, nameof (dataTypeName));
		    ThrowIf.Argument.IsNull(blockNames, nameof (blockNames));
		    ThrowIf.Argument.IsNull(blockIds, nameof (blockIds));
		    ThrowIf.Argument.IsNull(blockDatas, nameof (blockDatas));
		    ThrowIf.Argument.IsNull(blockPositions, nameof (blockPositions));

		    var result = this.CreateBlocks(typeId, blockNames, blockIds, blockDatas, blockPositions);
		    if (result == null)
		    {
			    return null;
		    }

		    // The block set is drawn before its data type is set, and a failed draw deletes and
		    // disposes it.
		    if (result.Draw(result.ObjId) != ErrCode.ecOk)
		    {
			    result.Delete();
			    result.Dispose();
			    return null;
		    }

		    result.Open();
		    result.SetDataType(dataTypeName);
		    result.Close();

		    return result;
	    }
	    
	     public IWsWoWrapper PlaceBlockObject(
		    string dataTypeName,
		    int typeId,
		    List<string> blockNames,
		    List<ObjectId> blockIds,
			List<ObjectId> blockDatas,
		    List<Point3d> blockPositions,
		    Point3d center)
	    {
		    ThrowIf.Argument.IsNull(dataTypeName, nameof (dataTypeName));
		    ThrowIf.Argument.IsNull(blockNames, nameof (blockNames));
		    ThrowIf.Argument.IsNull(blockIds, nameof (blockIds));
		    ThrowIf.Argument.IsNull(blockDatas, nameof (blockDatas));
		    ThrowIf.Argument.IsNull(blockPositions, nameof (blockPositions));

		    // Unlike CreateBlockObject, a center is passed and the result is not drawn.
		    var result = this.CreateBlocks(typeId, blockNames, blockIds, blockDatas, blockPositions, center);
		    if (result == null)
		    {
			    return null;
		    }

		    result.Open();
		    result.SetDataType(dataTypeName);
		    result.Close();

		    return result;
	    }

	    private IWsWoWrapper CreateBlocks(
		    int typeId,
		    IReadOnlyList<string> blockNames,
			IReadOnlyList<ObjectId> blockIds,
		    IReadOnlyList<ObjectId>blockDatas,
		    IReadOnlyList<Point3d> blockPositions,
		    Point3d? center = null)
	    {
		    var result = this._acadServicesWoFactory.NewWsWoWrapper();
		    var res = result.Create(
			    WiseObjectType.wiseBlocks, ClassType.wcBlocks, typeId, ObjectId.Null, ObjectId.Null);
		    if (res != ErrCode.ecOk)
		    {
			    // This failure path calls Delete before Dispose, whereas the other creation
			    // failures here only dispose.
			    result.Delete();
			    result.Dispose();
			    return null;
		    }

		    result.Open();
		    // The loop count comes from blockNames, and the other three lists are indexed by the
		    // same i. Each must therefore have at least as many entries, or the List indexer
		    // throws ArgumentOutOfRangeException.
		    for (var i = 0; i < blockNames.Count; ++i)
		    {
			    var resAdd = result.WoBlockElement.AddBlock(blockNames[i], blockIds[i], blockDatas[i], blockPositions[i]);
		    }

		    // Only PlaceBlockObject supplies a center. CreateBlockObject leaves it null, so
		    // SetCenter is skipped.
		    if (center != null)
		    {
			    result.WoBlockElement.SetCenter(center.Value);
		    }

		    result.Close();

		    return result;
	    }

	    public IWsWoWrapper CreateTextElement(string dataTypeName, int typeId)
	    {
		    var result = this.CreateWoWrapper(typeId);
		    if (result == null)
		    {
			    return null;
		    }

		    // The text element is drawn before its data type is set, and a failed draw deletes and
		    // disposes it.
		    if (result.Draw(result.ObjId) != ErrCode.ecOk)
		    {
			    result.Delete();
			    result.Dispose();
			    return null;
		    }

		    this.SetDataType(result, dataTypeName);

		    return result;
	    }

	    public IWsWoWrapper CreateTextElementInZeroCoords(string dataTypeName, int typeId)
	    {
		    // This is the same as CreateTextElement except that the object is never drawn.
		    var result = this.CreateWoWrapper(typeId);
		    if (result == null)
		    {
			    return null;
		    }

		    this.SetDataType(result, dataTypeName);

		    return result;
	    }

	    private IWsWoWrapper CreateWoWrapper(int typeId)
	    {
		    var result = this._acadServicesWoFactory.NewWsWoWrapper();
		    // Text uses the wiseElement kind with the wcText class, and every text object gets
		    // ModifierBehaivior set to true.
		    var res = result.Create(WiseObjectType.wiseElement, ClassType.wcText, typeId, ObjectId.Null, ObjectId.Null);
		    if (res != ErrCode.ecOk)
		    {
			    result.Dispose();
			    return null;
		    }

		    result.Open();
		    result.WoElement.ModifierBehaivior = true;
		    result.Close();

		    return result;
	    }

	    private void SetDataType(IWsWoWrapper woWrap, string dataTypeName)
	    {
		    // The wrapper is opened around the cast call. The cast to the IWoWorker alias throws
		    // InvalidCastException if the wrapper does not implement it.
		    woWrap.Open();
		    ((PrisarixWoWorker)woWrap).SetDataType(dataTypeName);
		    woWrap.Close();
	    }

	    /// <summary>
	    /// The add data by ugo data.
	    /// </summary>
	    /// <param name="woWrap">
	    /// The wo wrap.
	    /// </param>
	    /// <param name="ugoElemTypeId">
	    /// The ugo elem type id.
	    /// </param>
	    /// <exception cref="Exception">
	    /// The exception
	    /// </exception>
	    private void AddWoDataByUgoData(PrisarixWoWorker woWrap, int ugoElemTypeId)
	    {
		    // This only adds a null check before delegating. Its callers already skip ids of zero
		    // or below.
		    if (woWrap == null)
		    {
			    throw new Exception("addWoDataByUgoData to null object");
		    }

		    this.AddWoDataByDataId(woWrap, ugoElemTypeId);
	    }

	    /// <summary>
	    /// The add wo data by data id.
	    /// </summary>
	    /// <param name="woWrap">
	    /// The wo wrap.
	    /// </param>
	    /// <param name="dataId">
	    /// The data id.
	    /// </param>
	    /// <exception cref="Exception">
	    /// The exception
	    /// </exception>
	    private void AddWoDataByDataId(PrisarixWoWorker woWrap, int dataId)
	    {
		    if (woWrap == null)
		    {
			    throw new Exception("addWoDataByDataId to null object");
		    }

		    // Negative ids are silently ignored. For example, -1 adds nothing, while 5 is passed
		    // to GetTypeName(5), and a non-empty name is then applied.
		    if (dataId < 0)
		    {
			    return;
		    }

		    var dataName = this._ugoTypes.GetTypeName(dataId);
		    // A null or empty registry name leaves the object without a data type and raises no
		    // error.
		    if (!string.IsNullOrEmpty(dataName))
		    {
                this.AddWoDataByName(woWrap, dataName);
		    }
	    }

	    private void AddWoDataByName(PrisarixWoWorker woWrap, string dataName)
	    {
		    // The wrapper is not opened here. Every caller in this class reaches this point
		    // between Open and Close.
		    woWrap.SetDataType(dataName);
	    }
	    #endregion Implementation of IWoCreatorComponent
    }

/*
 * Answers area queries for one model by passing each call to the contour attacher, adding the
 * model itself where the attacher needs it. Separately, it keeps contour lists grouped first by
 * paper id and then by contour type. GetCacheForPaper creates the inner dictionary the first time
 * a paper is asked for, and CacheRoomContour fills it.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Net;

/// <summary>
/// Interface to access model data about areas (contours, areas)
/// </summary>
internal sealed class ModelAreaData : IModelAreaDataInternal
{
	/// <summary>
	/// The outer key is the paper id and the inner key is the contour type. For example, paper 3
	/// with one room type gives one outer entry holding one type-to-list entry.
	/// </summary>
	private readonly Dictionary<int, Dictionary<Type, List<IAreaContour>>> _contoursCache
		= new Dictionary<int, Dictionary<Type, List<IAreaContour>>>();

	private readonly IAcadNet _model;
	private readonly IAcadNetAreaContourAttacher _areaContourAttacher;

	public ModelAreaData(IAcadNet model, IAcadNetAreaContourAttacher areaContourAttacher)
	{
		_model = model;
		_areaContourAttacher = areaContourAttacher;
	}

	#region Implementation of IModelAreaDataInternal

	public void AttachObjectsToContours()
	{
		_areaContourAttacher.AttachObjectsToFloor(_model);
	}

	public List<IAreaObject> GetObjectsInsideArea(IAreaContour contour, Type objType, bool doPaperBankLoading)
	{
		return _areaContourAttacher.GetObjectsInsideArea(contour, objType, doPaperBankLoading);
	}

	#endregion

	#region Implementation of IModelAreaData

	public List<T> GetObjectsInsideArea<T>(IAreaContour contour, bool doPaperBankLoading) where T : class, IAreaObject
	{
		return _areaContourAttacher.GetObjectsInsideArea<T>(contour, doPaperBankLoading);
	}

	public T? GetAreaForPoint<T>(Point3d pos, int paperId, bool doPaperBankLoading = true) where T : class, IAreaContour
	{
		return _areaContourAttacher.GetAreaForPoint<T>(_model, pos, paperId, doPaperBankLoading);
	}

	/// <summary>
	/// Have the attached objects been iterated through once
	/// </summary>
	public bool ObjectAttahed { get; set; }

	#endregion

	/// <summary>
	/// Dictionary.Add throws ArgumentException if this room type is already cached for the paper,
	/// so each type can be stored only once per paper.
	/// </summary>
	public void CacheRoomContour(int paperId, Type roomType, List<IAreaContour> typedContoursCash)
	{
		Guard.ThrowIf.Argument.IsNull(typedContoursCash, nameof(typedContoursCash));
		var paperCache = GetCacheForPaper(paperId);
		paperCache.Add(roomType, typedContoursCash);
	}

	/// <summary>
	/// Paper 5 asked for the first time gets a new empty dictionary that is stored at once. Later
	/// calls return that same instance, so entries added to it by callers persist.
	/// </summary>
	public Dictionary<Type, List<IAreaContour>> GetCacheForPaper(int paperId)
	{
		if (_contoursCache.TryGetValue(paperId, out var paperCache))
		{
			return paperCache;
		}

		paperCache = new Dictionary<Type, List<IAreaContour>>();
		_contoursCache.Add(paperId, paperCache);
		return paperCache;
	}
}

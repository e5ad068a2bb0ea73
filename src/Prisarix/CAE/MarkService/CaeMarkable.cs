/*
 * Collects labeled objects that have a marking template and marks them in one batch.
 * AddMarkableObject resolves the template and queues the object: objects with a personal mask use
 * the mask cache, and all others use the markable service by runtime type and optional variant.
 * DoMark then marks each queued object after its queued dependencies and empties the queue, so all
 * additions must come before it.
 */
using System.Collections.Generic;

using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Module.MarkableService;

namespace Prisarix.CAE.MarkService
{
	/// <summary>
	/// Управляющий класс для маркировки объектов штампа
	/// </summary>
    public sealed class CaeMarkable
    {
	    private readonly ICaeMarkableService _caeMarkableService;
	    private readonly MarkableInfoCashe _markableCashe = new MarkableInfoCashe();

	    private readonly Dictionary<ILabeledObject, ObjectForMarking> _markingObjects =
		    new Dictionary<ILabeledObject, ObjectForMarking>();

		public CaeMarkable(ICaeMarkableService markableService)
		{
			Guard.ThrowIf.Argument.IsNull(markableService, nameof(markableService));

			_caeMarkableService = markableService;
		}

		/// <summary>
		/// Включает в список для маркировки указанный объект, если для него найден соответствующий шаблон
		/// </summary>
		/// <param name="obj">Объект для маркировки</param>
	    public void AddMarkableObject(ILabeledObject obj)
	    {
		    var objInfo = GetObjectMarkingInfo(obj);

		    if (objInfo == null) { return; }

		    var markingObj = new ObjectForMarking(obj, objInfo);
		    // TryAdd keeps the first entry for an object; adding the same object again is ignored
		    // and keeps the template resolved the first time.
		    _markingObjects.TryAdd(obj, markingObj);
	    }

		/// <summary>
		/// Получает шаблон для маркировки указанного объекта
		/// </summary>
		/// <param name="labeledObject">Объект маркировки</param>
	    private MarkableInfo GetObjectMarkingInfo(ILabeledObject labeledObject)
	    {
		    if (labeledObject is ILabeledObjectWithPersonalMask objectWithPersonalMask)
		    {
			    return GetObjectMarkingInfoWithPersonalInfo(objectWithPersonalMask);
		    }

			var info = _caeMarkableService.GetInfo(labeledObject.GetType());

		    // The variant lookup runs only when a base template was found, and its result replaces
		    // that template; it uses the base template's MarkType.
		    if (labeledObject is ILabeledObjectEx objectWithVariant && info != null &&
		        !string.IsNullOrEmpty(objectWithVariant.MarkVariantId))
		    {
			    info = _caeMarkableService.GetInfo(info.MarkType, objectWithVariant.MarkVariantId);
		    }

		    return info;
		}

	    private MarkableInfo GetObjectMarkingInfoWithPersonalInfo(ILabeledObjectWithPersonalMask labeledObject)
	    {
		    var mask = labeledObject.LabelMask;

		    return _markableCashe.GetMarkableInfo(labeledObject.LabelMaskType, mask);
	    }

		/// <summary>
		/// Проводит маркировку объектов из списка на маркировку
		/// </summary>
		public void DoMark()
	    {
		    try
		    {
			    foreach (var iter in _markingObjects.Values)
			    {
					DoMark(iter);                    
			    }
		    }
		    finally
		    {
			    // Clearing in finally empties the queue even when a marking throws, so objects not
			    // yet reached are dropped rather than carried into the next batch.
			    _markingObjects.Clear();
		    }
	    }

	    private void DoMark(ObjectForMarking iter)
	    {
		    // The flag is set before masters are marked, so mutual dependencies end: marking A
		    // reaches B, B reaches A, and A returns at once.
		    if (iter.MarkingDone) { return; }

		    iter.MarkingDone = true;

		    MarkMasters(iter.LabelObject);

			_caeMarkableService.MarkObject(iter.LabelObject, iter.Info);
	    }

	    private void MarkMasters(ILabeledObject labeledObject)
	    {
		    var dependencies = (labeledObject as ILabeledObjectDependencies)?.LabelDependencyObjects;

		    if (dependencies != null)
		    {
			    foreach (var dependencyObject in dependencies)
			    {
				    // Dependencies that were never queued are not marked here.
				    if (_markingObjects.ContainsKey(dependencyObject))
				    {
					    DoMark(_markingObjects[dependencyObject]);
				    }
			    }
		    }
	    }
	}
}

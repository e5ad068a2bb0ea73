/*
 * Pairs a labeled object with the marking rule to apply to it, plus a settable flag recording
 * whether marking is done.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.Markable;

namespace Prisarix.CAE.MarkService;

internal sealed class ObjectForMarking
{
    public ILabeledObject LabelObject { get; }

    public MarkableInfo Info { get; }

    public ObjectForMarking(ILabeledObject labelObject, MarkableInfo info)
    {
        LabelObject = labelObject;
        Info = info;
    }

    public bool MarkingDone { get; set; }
}

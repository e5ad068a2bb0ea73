/*
 * Builds IFC solids for a SectionTraceViewPart by sweeping its section profile along its curve
 * points. The caller uses TryGetCached and AddToCache around Generate. Results are kept in a list
 * and found by a linear scan using the view part's Equals. Profiles come from a shared
 * SectionItemProfileGenerator, so traces with equal sections and angles reuse one profile.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Xbim.Ifc4.Interfaces;
using Prisarix.Utils.Point3d;

namespace Prisarix.IfcTools.Graphics.ViewPartFactories;

internal sealed class SectionTraceViewPartRepresentationFactory : IViewPartRepresentationFactory
{
    public bool TryGetCached(IViewPart viewPart, out ReadOnlyCollection<IIfcRepresentationItem> result)
    {
        var sectionTraceViewPart = (SectionTraceViewPart)viewPart;
        var cacheResult = _cache.FirstOrDefault(kv => kv.Key.Equals(sectionTraceViewPart));
        // A stored null collection looks the same as a miss here.
        if (cacheResult.Value != null) { result = cacheResult.Value; return true; }
        result = null;
        return false;
    }

    public void AddToCache(IViewPart viewPart, ReadOnlyCollection<IIfcRepresentationItem> result)
    {
        _cache.Add(new KeyValuePair<SectionTraceViewPart, ReadOnlyCollection<IIfcRepresentationItem>>((SectionTraceViewPart)viewPart, result));
    }

    public ReadOnlyCollection<IIfcRepresentationItem> Generate(IViewPart viewPart, IIfcModelDecorator model)
    {
        var trace = (SectionTraceViewPart)viewPart;
        // AlphaRot is the angle that orients box profiles.
        ProfileInfo profileInfo = _profileGenerator.GenerateProfile(trace.SectionItem, trace.AlphaRot, model);
        // Copies all curve points in order. Index 0 means the trace needs at least one point.
        List<Point3d> vectors = [trace.CurvePoints[0]];
        for (var i = 1; i < trace.CurvePoints.Count; i++) vectors.Add(trace.CurvePoints[i]);
        return _solidCreator.CreateExtrudedSolid(profileInfo.Profile, vectors.AsReadOnly(), model).AsReadOnly();
    }

    private readonly ExtrudedAreaSolidFactory _solidCreator = new();
    private readonly SectionItemProfileGenerator _profileGenerator = new();
    private readonly List<KeyValuePair<SectionTraceViewPart, ReadOnlyCollection<IIfcRepresentationItem>>> _cache = [];
}

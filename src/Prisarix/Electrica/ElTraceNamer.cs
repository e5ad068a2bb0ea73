/*
 * Gathers, for one run of group cables or for one control port's traces, a list of canal entries
 * and a comma-joined list of trace names, then formats the entries as name, length and size
 * strings. Each Process method first clears the names, the entries, Length and DeltaU, then walks
 * the segments in order. Consecutive segments in the same canal with equal volume labels merge
 * into one entry by adding their lengths. Segments whose canal type is outside the requested
 * support filter, and contributions of zero length, are skipped. The formatting members read the
 * entries built by the latest Process call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using DbWireCanals = Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;

namespace Prisarix.Electrica;

public sealed class ElTraceNamer
{
    /// <summary>
    /// Canal entries in segment order, where adjacent segments with the same canal and volume
    /// labels share one entry.
    /// </summary>
    private readonly List<CanalInfo> _canalInfos = new List<CanalInfo>();
    public string TraceSegmentsName { get; private set; } = string.Empty;
    public double Length { get; private set; }
    public double DeltaU { get; private set; }
    public double ICalc { get; private set; }

    /// <summary>
    /// Appends each entry's name for the given cable part followed by ';' and a newline, then trims
    /// the trailing separator characters. With no entries the result is empty.
    /// </summary>
    public string GetTraceCanalsName(int cableIndex)
    {
        return _canalInfos.Aggregate(string.Empty, (current, canalInfo) => current + (canalInfo.GetNameFormatedString(cableIndex) + ";" + Environment.NewLine)).TrimEnd('\n', '\r', ';');
    }

    /// <summary>
    /// A single entry is rounded with the full round coefficient (ratio 1). When there are several
    /// entries, each one uses a tenth of it (ratio 10), and they are joined the same way as the
    /// names.
    /// </summary>
    public string TraceCanalsLength
    {
        get
        {
            return _canalInfos.Count == 1 
                ? _canalInfos[0].GetLengthFormattedString(1) 
                : _canalInfos.Aggregate(string.Empty, (current, canalInfo) => current + (canalInfo.GetLengthFormattedString(10) + ";" + Environment.NewLine)).TrimEnd('\n', '\r', ';');
        }
    }

    /// <summary>
    /// Entries without a volume label for this cable part show "-".
    /// </summary>
    public string GetTraceCanalsSizes(int cableIndex)
    {
        return _canalInfos.Aggregate(string.Empty, (current, canalInfo) => current + (canalInfo.GetSizesFormatedString(cableIndex) + ";" + Environment.NewLine)).TrimEnd('\n', '\r', ';');
    }

    /// <summary>
    /// Becomes true once any segment whose real trace is an ScsTrace adds its name.
    /// </summary>
    public bool IsTraceSegments { get; private set; }



    /// <summary>
    /// Only ElGroupCable items are used. Length and DeltaU are summed over them, while ICalc keeps
    /// the last cable's value. Each cable's extra length is multiplied by 1000 before it joins the
    /// segment length, and GetLengthFormattedString divides by 1000 again.
    /// </summary>
    public void ProcessGroupCables(List<Et.IEtConnNetItem> cables, DbWireCanals.ScsCanalTypeFlaggedEnum showCableSupports)
    {
        Clear();
        var prevSegName = string.Empty;
        foreach (var cabel in cables.OfType<ElGroupCable>())
        {
            Length += cabel.CableLength;
            DeltaU += cabel.DeltaU;
            ICalc = cabel.Icalc;
            // A cable without SegmentCable gets an empty label list, so its entry names fall back
            // to the generic segment text.
            AppendTraceCanalInfo(cabel.TraceSegment, cabel.AddCabelLength * 1000, cabel.CableRoundCoef, showCableSupports, cabel.SegmentCable == null ? new List<SegmentCableVolumeInfo>(): cabel.SegmentCable.VolumeInfos);
            prevSegName = AppendTraceName(cabel.TraceSegment, prevSegName, cabel.TraceName);
        }
    }

    /// <summary>
    /// Pairs each trace with the cable segment at the same index, or with none when CableSegList is
    /// shorter. The port's extra length is added to the first trace only. Length, DeltaU and ICalc
    /// are not updated here, so Length and DeltaU stay zero after Clear.
    /// </summary>
    public void ProcessControlPort(ElControlPort port, DbWireCanals.ScsCanalTypeFlaggedEnum showCableSupports)
    {
        Clear();
        var prevSegName = string.Empty;
        for (var i = 0; i < port.TraceList.Count; i++)
        {
            var trace = port.TraceList[i];
            var cableSeg = i  < port.CableSegList.Count ? port.CableSegList[i] : null;
            AppendTraceCanalInfo(trace, i == 0 ? port.AddCableLength * 1000 : 0, port.CableRoundCoef, showCableSupports, cableSeg == null ? new List<SegmentCableVolumeInfo>() : cableSeg.VolumeInfos);
            prevSegName = AppendTraceName(trace, prevSegName, trace.TraceName);
        }
    }

    private void Clear()
    {
        Length = 0;
        DeltaU = 0;
        TraceSegmentsName = string.Empty;
        IsTraceSegments = false;
        _canalInfos.Clear();
    }

    /// <summary>
    /// Adds the real trace's name only when it is an ScsTrace and the segment name differs from the
    /// last one accepted. It returns the name the next segment is compared against. Example:
    /// segment names A, A, B add the names for the first and third segments only, separated by a
    /// comma.
    /// </summary>
    private string AppendTraceName(ITraceSegment segment, string prevSegName, string segName)
    {
        if (segment.RealTrace is ScsTrace trace && prevSegName != segName)
        {
            IsTraceSegments = true;

            if (!string.IsNullOrEmpty(TraceSegmentsName))
                TraceSegmentsName += ",";
            TraceSegmentsName += trace.TraceName;
            prevSegName = segName;
        }
        return prevSegName;
    }

    private void AppendTraceCanalInfo(ITraceSegment segment, double addLength, double roundCoef, DbWireCanals.ScsCanalTypeFlaggedEnum showCableSupports, List<SegmentCableVolumeInfo> volumeInfos)
    {
        // The segment length is rounded to a whole number before the extra length is added. A
        // total within 1e-5 of zero adds nothing.
        var canalLength = Math.Round(segment.Length) + addLength;
        if (canalLength.EqualsWithEpsilon(0, 1e-5))
            return;

        // A zero-length segment that got past the check above contributes only extra length. It
        // gets a new ScsCanal built from its net. For any other segment, a canal that is not an
        // ScsCanal drops the segment.
        var canal = segment.Length.EqualsWithEpsilon(0, 1e-5) 
            ? new ScsCanal(segment.Net) 
            : segment.Canal as ScsCanal;
        if (canal == null || !DbWireCanals.ScsCanalTypeFlaggedEnumExtension.ContainsCanalType(showCableSupports, canal.CanalType))
            return;

        // Only the last entry is compared, so merging happens for consecutive segments only.
        // Example: 1500 followed by 2500 in the same canal gives one entry of 4000, rounded to 10
        // decimals.
        var canalInfo = _canalInfos.LastOrDefault();
        if (canalInfo == null || !canalInfo.EqualVolume(canal, volumeInfos.AsReadOnly()))
            _canalInfos.Add(new CanalInfo(canal, canalLength, roundCoef, volumeInfos.AsReadOnly()));
        else
        {
            canalInfo.Length += canalLength;
            canalInfo.Length = Math.Round(canalInfo.Length, 10);
        }
    }

    /// <summary>
    /// One canal entry, holding the canal, the accumulated length, the round coefficient and a copy
    /// of the volume labels, all taken from the segment that created it.
    /// </summary>
    private sealed class CanalInfo
    {
        private List<SegmentCableVolumeInfo> VolumeLabels { get; } = new List<SegmentCableVolumeInfo>();
        private readonly double _roundCoef;
        public CanalInfo(ScsCanal canal, double length, double roundCoef, IReadOnlyCollection<SegmentCableVolumeInfo> volumeLabels)
        {
            Canal = canal;
            Length = length;
            VolumeLabels.AddRange(volumeLabels);
            _roundCoef = roundCoef;
        }

        /// <summary>
        /// Two entries match when DbId and runtime type are equal and the volume labels are equal
        /// in the same order.
        /// </summary>
        public bool EqualVolume(IScsCanal canal, IReadOnlyCollection<SegmentCableVolumeInfo> volumeLables)
        {
            return Canal.DbId == canal.DbId && 
                   Canal.GetType() == canal.GetType() && 
                   volumeLables.SequenceEqual(VolumeLabels);
        }

        private ScsCanal Canal { get; }
        public double Length { get; set; }

        /// <summary>
        /// Canals of type NotSet show their database name. Other canals show their name formatted
        /// with this cable part's volume label, or the localized generic segment text when there is
        /// no label.
        /// </summary>
        public string GetNameFormatedString(int cableIndex)
        {
            if (Canal.CanalType == DbWireCanals.ScsCanalTypeEnum.NotSet)
                return Canal.DbCanalName;
            else
            {
                return !string.IsNullOrEmpty(GetVolumeLabel(cableIndex)) ?
                    Canal.CanalNameFormattedString(GetVolumeLabel(cableIndex)) :
                    ElsLocalizationDictionary.Segment.GetLocalizedString();
            }
        }

        /// <summary>
        /// Divides the stored length by 1000, rounds it through the cable info service with the
        /// coefficient divided by roundRatio, and renders it with DoubleParser.
        /// </summary>
        public string GetLengthFormattedString(double roundRatio)
        {
            return DoubleParser.ToString(ElCableAddLengthServiceExtension.RoundLength(ElGroupCable.CableInfoService, Length / 1000, _roundCoef / roundRatio, 0), null);
        }        

        public string GetSizesFormatedString(int cableIndex)
        {
            return !string.IsNullOrEmpty(GetVolumeLabel(cableIndex)) ? 
                Canal.SizesFormattedString(GetVolumeLabel(cableIndex)) 
                : "-";
        }

        /// <summary>
        /// Returns the label of the first entry whose PartId equals cableIndex, or empty when there
        /// is none. Callers treat empty as meaning no label.
        /// </summary>
        private string GetVolumeLabel(int cableIndex)
        {
            var vl = VolumeLabels.FirstOrDefault(vl => vl.PartId == cableIndex);
            if (vl != null)
                return vl.VolumeLabel;

            return string.Empty;
        }
    }
}

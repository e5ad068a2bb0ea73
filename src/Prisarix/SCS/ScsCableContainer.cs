/*
 * Groups the conductor threads that a segment needs into per-cable records and compares those
 * groupings. ScsCableContainer collects ElPhaseThread entries, each naming a source, a cable, a
 * phase label and a thread number, through ElPhaseThreadColl, which drops exact duplicates.
 * SeparateThreadsToCabels then splits them into one ElCabelRecord per cable id and sorts each
 * record by phase id with ScsPhaseThreadSorter. Two containers are equal when they hold the same
 * cable ids with the same phase sequences. ThreadLabel identifies a conductor by a numeric id, and
 * ScsCableThreadData holds an ordered label list that can be matched against another list or a
 * list of ids.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Electrica;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.SCS;

/// <summary>
/// Набор для фидеров и для DIV'ов
/// </summary>
public sealed class ElCabelRecord
{
    /// <summary>
    /// The key that SeparateThreadsToCabels groups threads by; a container holds one record per
    /// distinct id.
    /// </summary>
    public GlobalId CabelId { get; set; }

    /// <summary>
    /// A live view of the collection's list, not a copy.
    /// </summary>
    [Property(Text = WireCommonLocalizationDictionary.CABLE_THREADS, ReadOnly = true)]
    public List<ElPhaseThread> PhaseThreads => Threads.PhaseThreads;

    /// <summary>
    /// A new list of just the phase labels, in the current thread order.
    /// </summary>
    public List<ThreadLabel> Phases
    {
        get
        {
            var labels = new List<ThreadLabel>();
            foreach (ElPhaseThread phaseThread in PhaseThreads)
                labels.Add(phaseThread.Phase);
            return labels;
        }
    }

    public ElPhaseThreadColl Threads { get; } = new();

    public void SortThreads()
    {
        // Orders threads by phase id so that Equals can compare by position; call it after all
        // threads are appended.
        CollectionUtills.InsertionSort(Threads.PhaseThreads, new ScsPhaseThreadSorter());
    }

    /// <summary>
    /// Сравнивает все состовляющие (записи) кабельного набора. состовляющие отсортированны по кабелю, фазе и метёку потребителя?
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public override bool Equals(object? obj)
    {
        // Compares only the phase sequence, position by position, and ignores source, cable and
        // thread ids. For example [A,B] equals [A,B] from another cable but not [B,A], which is
        // why records are sorted first.
        ElCabelRecord? cableRec = obj as ElCabelRecord;
        if (PhaseThreads.Count != cableRec?.PhaseThreads.Count)
            return false;
        for (int q = 0; q < PhaseThreads.Count; q++)
        {
            if (PhaseThreads[q].Phase != cableRec.PhaseThreads[q].Phase)
                return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

}

public sealed class ScsCableThreadData
{
    public List<ThreadLabel> Threads { get; } = new();

    public ScsCableThreadData()
    {
    }

    /// <summary>
    /// Takes the given list itself, so later changes to that list show in Threads.
    /// </summary>
    public ScsCableThreadData(List<ThreadLabel> threadList)
    {
        Threads = threadList;
    }
    
    public override string ToString()
    {
        // An empty list stands for a control cable and shows its localized name; otherwise the
        // labels are joined with commas, e.g. "A,B,N".
        if (Threads.Count == 0)
            return WireCommonLocalizationDictionary.CONTROL_CABLE.GetLocalizedString();
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < Threads.Count; i++)
        {
            if (i != 0)
                sb.Append(",");
            var thr = Threads[i];
            sb.Append(thr.Label);
        }

        return sb.ToString();
    }

    /// <summary>
    /// Positional match against either another ScsCableThreadData or a list of ids. With
    /// independPhase, positions that differ still match when both ids are interchangeable: [A,N]
    /// matches [B,N], while [N] never matches [PE].
    /// </summary>
    public bool Equals(object? obj, bool independPhase)
    {
        // These are the ids of A, B, C and P, the labels allowed to stand in for one another.
        IList nulPhs = new[] {0, 1, 2, 6};
        var nulThrData =  obj as ScsCableThreadData;
        if (nulThrData != null)
        {
            ScsCableThreadData segThrData = nulThrData;
            if (Threads.Count != segThrData.Threads.Count)
                return false;
            for (int q = 0; q < Threads.Count; q++)
            {
                if (Threads[q] != segThrData.Threads[q])
                {
                    if (independPhase)
                    {
                        if (!nulPhs.Contains(Threads[q].Id) || !nulPhs.Contains(segThrData.Threads[q].Id))
                            return false;
                    }
                    else
                        return false;
                }
            }

            return true;
        }

        // The same positional check, run against a raw list of thread ids.
        List<int>? masterList = obj as List<int>;
        if (masterList != null)
        {
            List<int> list = masterList;
            if (Threads.Count != list.Count)
                return false;
            for (int q = 0; q < Threads.Count; q++)
            {
                if (list[q] != Threads[q].Id && !(independPhase && nulPhs.Contains(list[q]) && nulPhs.Contains(Threads[q].Id)))
                    return false;
            }
            return true;
        }
        // Any other object type, including null, is unequal.
        return false;
    }

    public override bool Equals(object? obj)
    {
        // Plain equality needs the same labels in the same order.
        return Equals(obj, false);
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public List<int> ThreadIds
    {
        get
        {
            // Builds a new list on every read.
            var ids = new List<int>();
            foreach (ThreadLabel threadModel in Threads)
                ids.Add(threadModel.Id);
            return ids;
        }
    }

    public bool IsThread(ThreadLabel threadTypeEnum)
    {
        // Matches by id through the ThreadLabel operator, so the label text plays no part.
        foreach (ThreadLabel threadType in Threads)
            if (threadType == threadTypeEnum)
                return true;
        return false;
    }
}

/// <summary>
/// Группа кабелей находящихся в одном сегменте
/// </summary>
public class ScsCableContainer
{
    /// <summary>
    /// Each Equals call rewrites this array. For each of this container's records, it holds the
    /// other container's record with the same cable id.
    /// </summary>
    private ElCabelRecord[] _correspondCabelRecords = null!;

    public GlobalId AcId { get; set; }

    /// <summary>
    /// Необходимые фазы для точки подключения
    /// </summary>
    public ElPhaseThreadColl PhaseThreads { get; } = new();

    [Property(Text = WireCommonLocalizationDictionary.CABLE_THREADS, ReadOnly = true)]
    public List<ElPhaseThread> PhaseThreadsProp => PhaseThreads.PhaseThreads;

    /// <summary>
    /// Порты, подключённые к сегментам, фактически предоставляющие эти фазы
    /// </summary>
    [Property(Name = "Список кабелей", Text = WireCommonLocalizationDictionary.CABLE_LIST, ReadOnly = true)]
    public List<ElCabelRecord> CabelRecors { get; } = new();

    public List<ElGroupCable> SegmentCabels { get; } = new();

    public SegmentGroupContainerPair? Pair { get; set; }

    public void ClearThreads()
    {
        // Clears threads, cable records and segment cables; AcId and Pair are kept.
        PhaseThreads.PhaseThreads.Clear();
        CabelRecors.Clear();
        SegmentCabels.Clear();
    }


    internal void AppendThreads(List<ElPhaseThread> portPhaseThreads)
    {
        // ElPhaseThreadColl drops duplicates, so appending the same port's threads twice adds
        // nothing.
        PhaseThreads.AppendThreads(portPhaseThreads);
    }

    /// <summary>
    /// Find or create: a missing id gets a new empty record appended, so CabelRecors keeps the
    /// order in which ids are first seen.
    /// </summary>
    private ElCabelRecord GetCabelRecord(GlobalId cabelId)
    {
        foreach (ElCabelRecord cabelRecord in CabelRecors)
        {
            if (cabelRecord.CabelId == cabelId)
                return cabelRecord;
        }
        
        ElCabelRecord result = new ElCabelRecord { CabelId = cabelId };
        CabelRecors.Add(result);
        return result;
    } 

    /// <summary>
    /// Lookup only; returns null instead of creating a record.
    /// </summary>
    public ElCabelRecord? IsCabelRecord(GlobalId cabelId)
    {
        foreach (ElCabelRecord cabelRecord in CabelRecors)
        {
            if (cabelRecord.CabelId == cabelId)
                return cabelRecord;
        }
        return null;
    }

    /// <summary>
    /// Разделяет фазы по их кабелю
    /// </summary>
    public void SeparateThreadsToCabels()
    {
        // Records are rebuilt from scratch on each call, so cables that no longer have threads
        // drop out.
        CabelRecors.Clear();
        // For example threads (cable1,B), (cable2,N), (cable1,A) give cable1 then cable2, and
        // sorting turns cable1 into [A,B].
        foreach (ElPhaseThread phaseThread in PhaseThreads.PhaseThreads)
        {
            ElCabelRecord cabelRec = GetCabelRecord(phaseThread.CabelId);
            cabelRec.Threads.AppendThread(phaseThread);
        }

        foreach (ElCabelRecord cabelRec in CabelRecors)
            cabelRec.SortThreads();
    }

    /// <summary>
    /// Сравнивает наборы кабелей этой/сравниваемой записи.
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public override bool Equals(object? obj)
    {
        ScsCableContainer? nul = obj as ScsCableContainer;
        // Containers with different record counts are unequal before any matching is done.
        if (CabelRecors.Count != nul?.CabelRecors.Count)
            return false;
        _correspondCabelRecords = new ElCabelRecord[CabelRecors.Count];
        for (int q = 0; q < CabelRecors.Count; q++)
        {
            // Records are matched by cable id, not by position, so the record order may differ
            // between containers.
            var rec = GetCableRec(CabelRecors[q].CabelId, nul.CabelRecors);
            if(rec == null)
                return false;
            _correspondCabelRecords[q] = rec;
        }

        // The second pass compares the phase sequences of each matched pair.
        for (int q = 0; q < CabelRecors.Count; q++)
        {
            if (!CabelRecors[q].Equals(_correspondCabelRecords[q]))
                return false;
        }

        return true;
    }

    private ElCabelRecord? GetCableRec(GlobalId id, List<ElCabelRecord> cableRecords)
    {
        foreach (ElCabelRecord cabelRecord in cableRecords)
        {
            if (cabelRecord.CabelId == id)
                return cabelRecord;
        }

        return null;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
}

public sealed class
    ElPhaseThread : IEquatable<ElPhaseThread>
{
    /// <summary>
    /// With this overload ThreadId stays 0.
    /// </summary>
    public ElPhaseThread
    (GlobalId ownerId, GlobalId cabelId,ThreadLabel phase)
    {
        SourceId = ownerId;
        CabelId = cabelId;
        Phase = phase;
    }

    public ElPhaseThread(GlobalId ownerId, GlobalId cabelId, ThreadLabel phase, int threadId)
    {
        SourceId = ownerId;
        CabelId = cabelId;
        Phase = phase;
        ThreadId = threadId;
    }
    
    [Property(Text = WireCommonLocalizationDictionary.PHASE)]
    public ThreadLabel Phase { get; set; } = ThreadLabel.A;

    public GlobalId SourceId { get; set; }

    public GlobalId CabelId { get; set; }
    
    
    public int ThreadId { get; set; }
    /// <summary>
    /// Equal only when phase id, source, cable and thread id all match; AppendThread's duplicate
    /// check relies on this.
    /// </summary>
    public bool Equals(ElPhaseThread? other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        
        if(Phase.Equals(other.Phase))
            if(SourceId.Equals(other.SourceId))
                if(CabelId.Equals(other.CabelId))
                    return ThreadId == other.ThreadId;
    
        return false;
    }

    
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not ElPhaseThread other)
            return false;
        return Equals(other);
    }

    public override int GetHashCode()
    {
        // Hashes the same four fields that Equals uses, and Phase hashes by its id, so equal
        // threads hash alike.
        return HashCode.Combine(Phase, SourceId, CabelId, ThreadId);
    }
}

public sealed class ElPhaseThreadColl
{
    /// <summary>
    /// Keeps the order in which threads were added; the duplicate check reads the list itself, so it
    /// holds after callers clear the list.
    /// </summary>
    public List<ElPhaseThread> PhaseThreads { get; } = new List<ElPhaseThread>(3);

    public void AppendThread(ElPhaseThread thread)
    {
        if(PhaseThreads.Contains(thread))
            return;

        PhaseThreads.Add(thread);
    }

    public void AppendThreads(List<ElPhaseThread> threads)
    {
        foreach (ElPhaseThread thread in threads)
            AppendThread(thread);
    }
}

public class ScsPhaseThreadSorter : IComparer<ElPhaseThread>
{
    #region IComparer<ELPhaseThread> Members

    /// <summary>
    /// x == y is a reference test here. Nulls sort before any thread and the rest sort by phase id,
    /// so A (0) comes before N (3).
    /// </summary>
    int IComparer<ElPhaseThread>.Compare(ElPhaseThread? x, ElPhaseThread? y)
    {
        if (x == y)
            return 0;
        if (y == null)
            return 1;
        if (x == null)
            return -1;
        return x.Phase.Id.CompareTo(y.Phase.Id);
    }

    #endregion
}


/// <summary>
/// Equality, hashing and ordering all use Id only; Label is display text.
/// </summary>
public struct ThreadLabel : IComparable<ThreadLabel>
{
    public static ThreadLabel A = new ThreadLabel(0, "A");
    public static ThreadLabel B = new ThreadLabel(1, "B");
    public static ThreadLabel C = new ThreadLabel(2, "C");
    public static ThreadLabel N = new ThreadLabel(3, "N");
    public static ThreadLabel PE = new ThreadLabel(4, "PE");
    public static ThreadLabel PEN = new ThreadLabel(5, "PEN");
    public static ThreadLabel P = new ThreadLabel(6, "P");
    /// <summary>
    /// No conductor: a placeholder before a label is found. Its id is outside the lookup table
    /// (and differs from default(ThreadLabel), which is A).
    /// </summary>
    public static ThreadLabel None = new ThreadLabel(-1, string.Empty);
    /// <summary>
    /// Static initializers run in declaration order, so this table must stay after the fields it
    /// copies. None is left out of it.
    /// </summary>
    private static readonly IReadOnlyDictionary<int, ThreadLabel> Labels = new Dictionary<int, ThreadLabel>()
    {
        { A.Id, A }, { B.Id, B }, { C.Id, C }, { N.Id, N }, { PE.Id, PE }, { PEN.Id, PEN }, { P.Id, P }
    };
    /// <summary>
    /// Returns false for ids outside 0 to 6, including None's -1.
    /// </summary>
    public static bool TryGetThread(int id, out ThreadLabel threadLabel) => Labels.TryGetValue(id, out threadLabel);
    private ThreadLabel(int id, string label)
    {
        Id = id;
        Label = label;
    }

    /// <summary>
    /// Идентификатор
    /// </summary>
    public int Id { get; }

    public string Label { get; set; }

    /// <summary>
    /// Ignores the instance and compares the two arguments by id.
    /// </summary>
    public int Compare(ThreadLabel x, ThreadLabel y)
    {
        return x.Id.CompareTo(y.Id);
    }

    public override string ToString()
    {
        return Label;
    }

    public static bool operator ==(ThreadLabel r1, ThreadLabel r2)
    {
        return r1.Id == r2.Id;
    }

    public static bool operator !=(ThreadLabel r1, ThreadLabel r2)
    {
        return r1.Id != r2.Id;
    }

    public override bool Equals(object? obj)
    {
        // Two labels with the same id but different text count as equal.
        if (obj is ThreadLabel other && other == this)
            return true;
        return false;
    }

    public override int GetHashCode()
    {
        return Id.GetHashCode();
    }

    public int CompareTo(ThreadLabel other)
    {
        return Id.CompareTo(other.Id);
    }
}

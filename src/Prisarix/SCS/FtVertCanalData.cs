/*
 * Describes a vertical canal trace as a stack of levels. The traces connected to it are grouped by
 * the height of their first point, and each level holds the horizontal canals joining there plus
 * the vertical canal itself. Levels are sorted by height, the lowest and highest are flagged as
 * ends, and each level works out its fitting type from how many canals meet at it. If the vertical
 * trace has no ScsCanal child, the levels stay empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.Platform;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.SCS;

public sealed class FtVertCanalLevel : IComparable
{
    /// <summary>
    /// obj must be a non-null FtVertCanalLevel; levels are ordered by Height.
    /// </summary>
    public int CompareTo(object obj) => Height.CompareTo((obj as FtVertCanalLevel).Height);

    public double Height { get; set; }
    public List<IScsCanal> Canals { get; } = [];

    public ScsFittingTypeEnum FittingType
    {
        get
        {
            var count = Canals.Count;
            // An end level meets the vertical canal once and any other level meets it twice; e.g.
            // one side canal gives 2 (ANGLE) at an end and 3 (TRIPLE) in between.
            if (IsEnd)
            {
                count++;
            }
            else
            {
                count += 2;
            }

            return count switch
            {
                2 => ScsFittingTypeEnum.ANGLE,
                3 => ScsFittingTypeEnum.TRIPLE,
                4 => ScsFittingTypeEnum.CROSS,
                _ => ScsFittingTypeEnum.NONE,
            };
        }
    }

    public bool IsUp { get; set; }
    public bool IsDown { get; set; }

    public List<IScsCanal> OutCanals
    {
        get
        {
            var list = new List<IScsCanal>(Canals);
            // Adds VertCanal as many times as FittingType counts it, so the list length equals
            // that count.
            if (IsEnd)
            {
                list.Add(VertCanal);
            }
            else
            {
                list.Add(VertCanal);
                list.Add(VertCanal);
            }
            return list;
        }
    }

    public ScsCanalTypeEnum GetCanalsType()
    {
        if (Canals.Count == 0)
        {
            return ScsCanalTypeEnum.NONE;
        }

        var type = Canals[0].CanalType;
        foreach (var iCanal in Canals)
        {
            if (iCanal.CanalType != type)
            {
                return ScsCanalTypeEnum.NONE;
            }
        }

        return type;
    }

    public ScsCanal VertCanal { get; set; }
    public bool IsEnd { get; set; }
    public ScsCanalTypeEnum LevelCanalType { get; set; }
}

public sealed class FtVertCanalData : IFtVertCanalData
{
    private readonly IAcadNetService _acadNetService;

    public List<IScsTrace> OutTraces { get; } = [];
    public List<FtVertCanalLevel> Levels { get; } = [];

    public FtVertCanalData(IAcadNetService acadNetService, AcadVerticalCanalTrace vTrace)
    {
        _acadNetService = acadNetService;
        Trace = vTrace;
        FillOutTraces(Trace);
        if (Trace.GetChild<ScsCanal>() is not {} canal)
        {
            return;
        }

        CanalType = canal.CanalType;
        FillLevels();
    }

    public FtVertCanalData(AcadVerticalCanalTrace vTrace) : this(CwPlatform.ResolveNotNull<IAcadNetService>(), vTrace)
    {
    }

    private void FillLevels()
    {
        Levels.Clear();
        foreach (var oTrace in OutTraces)
        {
            if (oTrace.Canal == null)
            {
                continue;
            }

            GetLevel(oTrace.FirstPointHeight).Canals.Add(oTrace.Canal);
        }

        Levels.InsertionSort();
        var vCanal = Trace.GetChild<ScsCanal>();

        if (Levels.Count > 0)
        {
            if (Trace is ITraceVerticalObject verticalTrace)
            {
                var mHeight = verticalTrace.MountingHeightMm;
                // A mounted vertical trace gets end flags only where a level lies beyond its
                // mounting height; e.g. with mounting height 1000 and levels at 1200 and 2000,
                // only 2000 is marked as an up end, and 1200 counts as a pass-through level.
                if (Levels[0].Height <= mHeight)
                {
                    Levels[0].IsEnd = true;
                    Levels[0].IsDown = true;
                }
                if (Levels[Levels.Count - 1].Height > mHeight)
                {
                    Levels[Levels.Count - 1].IsEnd = true;
                    Levels[Levels.Count - 1].IsUp = true;
                }
            }
            else
            {
                // Without a mounting height, the first and last levels are ends; a single level is
                // flagged both down and up.
                Levels[0].IsEnd = true;
                Levels[0].IsDown = true;

                Levels[Levels.Count - 1].IsEnd = true;
                Levels[Levels.Count - 1].IsUp = true;
            }
        }


        foreach (var level in Levels)
        {
            level.VertCanal = vCanal;
            // LevelCanalType keeps the trace's canal type only when every canal at the level has
            // that same type; otherwise it is NONE.
            level.LevelCanalType = CanalType != level.GetCanalsType() ? ScsCanalTypeEnum.NONE : CanalType;
        }
    }

    private void FillOutTraces(IAcadNode node)
    {
        OutTraces.Clear();
        OutTraces.AddRange(_acadNetService.GetConnectedTraces(node).OfType<IScsTrace>());
    }

    public AcadVerticalCanalTrace Trace { get; }

    private FtVertCanalLevel GetLevel(double height)
    {
        foreach (var level in Levels)
        {
            // Heights within 1e-05 of each other share one level. A new height is appended without
            // sorting, and FillLevels sorts the list afterwards.
            if (level.Height.EqualsWithEpsilon(height, 1e-05))
            {
                return level;
            }
        }

        var temp = new FtVertCanalLevel {Height = height};
        Levels.Add(temp);
        return temp;
    }

    public ScsCanalTypeEnum CanalType { get; }
}

/*
 * Finds the smallest and largest cross-section sizes over a set of canals or gutters, so the
 * caller can tell whether all of them are the same size. FillSizes rejects an empty list or NONE,
 * then sends the list to the cable or tube scan by canal type; gutters are scanned through
 * FillGutterSizes. Each scan writes the public size properties in place. It returns false as soon
 * as an item is of the wrong kind or lacks database data, and the values already written stay as
 * they are.
 */
using System;
using System.Collections.Generic;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;

namespace Prisarix.SCS;

public class FittingArmSizes
{
    public bool FillSizes(List<IScsCanal> canalList, ScsCanalTypeEnum canalType)
    {
        if (canalList.Count == 0 || canalType == ScsCanalTypeEnum.NONE)
        {
            return false;
        }

        // Only CABEL and TUBE are handled; any other type that is not NONE throws
        // ArgumentOutOfRangeException.
        return canalType switch
        {
            ScsCanalTypeEnum.CABEL => FillCableSizes(canalList),
            ScsCanalTypeEnum.TUBE => FillTubeSizes(canalList),
            _ => throw new ArgumentOutOfRangeException("canalType")
        };
    }

    private bool FillTubeSizes(List<IScsCanal> canals)
    {
        var isFirst = true;
        foreach (var canal in canals)
        {
            if (canal.CanalType != ScsCanalTypeEnum.TUBE)
            {
                return false;
            }
            // Rejects canals that are not ScsTubeCanal or whose Db.TubeCanal is null; a DbId of -1
            // below is also treated as missing data.
            if (canal is not ScsTubeCanal { Db.TubeCanal: { } cCanal })
            {
                return false;
            }
            if (cCanal.DbId == -1)
            {
                return false;
            }

            if (isFirst)
            {
                // Only the W pair is filled, from the external diameter; MaxD and MinD keep
                // whatever values they held before.
                MaxW = cCanal.ExternalDiameter;
                MinW = cCanal.ExternalDiameter;
            }
            else
            {
                if (MaxW < cCanal.ExternalDiameter)
                {
                    MaxW = cCanal.ExternalDiameter;
                }

                if (MinW > cCanal.ExternalDiameter)
                {
                    MinW = cCanal.ExternalDiameter;
                }
            }

            isFirst = false;
        }

        return true;
    }

    /// <summary>
    /// Gutter height maps to D and gutter depth to W. An empty list returns true and leaves every
    /// size unchanged.
    /// </summary>
    public bool FillGutterSizes(List<DbGcSystemGutter> gutters)
    {
        var isFirst = true;
        foreach (var gutter in gutters)
        {
            if (gutter.Gutter is not { } gutterDbs)
            {
                return false;
            }

            if (isFirst)
            {
                MaxD = gutterDbs.GutterHeight;
                MaxW = gutterDbs.GutterDepth;
                MinD = gutterDbs.GutterHeight;
                MinW = gutterDbs.GutterDepth;
            }
            else
            {
                if (MaxD < gutterDbs.GutterHeight)
                {
                    MaxD = gutterDbs.GutterHeight;
                }

                if (MaxW < gutterDbs.GutterDepth)
                {
                    MaxW = gutterDbs.GutterDepth;
                }

                if (MinD > gutterDbs.GutterHeight)
                {
                    MinD = gutterDbs.GutterHeight;
                }

                if (MinW > gutterDbs.GutterDepth)
                {
                    MinW = gutterDbs.GutterDepth;
                }
            }

            isFirst = false;
        }

        return true;
    }

    private bool FillCableSizes(List<IScsCanal> canals)
    {
        var isFirst = true;
        if (canals == null)
        {
            return false;
        }

        foreach (var canal in canals)
        {
            if (canal.CanalType != ScsCanalTypeEnum.CABEL)
            {
                return false;
            }
            if (canal is not ScsCabelCanal { Db.CableCanal: { } cCanal })
            {
                return false;
            }
            if (cCanal.DbId == -1)
            {
                return false;
            }

            if (isFirst)
            {
                // Width maps to W and depth to D; e.g. canals of 60x40 and 100x40 give MinW 60,
                // MaxW 100, and MinD = MaxD = 40.
                MaxW = cCanal.CabelWidth;
                MaxD = cCanal.CabelDepth;
                MinW = cCanal.CabelWidth;
                MinD = cCanal.CabelDepth;
            }
            else
            {
                if (MaxW < cCanal.CabelWidth)
                {
                    MaxW = cCanal.CabelWidth;
                }

                if (MaxD < cCanal.CabelDepth)
                {
                    MaxD = cCanal.CabelDepth;
                }

                if (MinW > cCanal.CabelWidth)
                {
                    MinW = cCanal.CabelWidth;
                }

                if (MinD > cCanal.CabelDepth)
                {
                    MinD = cCanal.CabelDepth;
                }
            }

            isFirst = false;
        }

        return true;
    }

    /// <summary>
    /// True when min and max agree within 1e-05 in both dimensions, so the 60x40/100x40 example
    /// gives false. A tube scan leaves D untouched, so this then compares whatever D values remain
    /// (-1 and -1 on a fresh instance).
    /// </summary>
    public bool IsYType => MaxD.EqualsWithEpsilon(MinD, 1e-05) && MaxW.EqualsWithEpsilon(MinW, 1e-05);

    /// <summary>
    /// -1 means no scan has filled this value yet.
    /// </summary>
    public double MaxW { get; set; } = -1;
    public double MaxD { get; set; } = -1;
    public double MinW { get; set; } = -1;
    public double MinD { get; set; } = -1;
}

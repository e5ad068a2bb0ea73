/*
 * Adapts a smooth-pipe register on the plan to the device node contract used by equipment
 * selection. The main and connection pipe ids map to the register's primary and discharge pipe
 * ids, and each setter saves the register. Each id is valid only when the pipe database finds a
 * pipe for it. Equality between nodes also takes the connection pipe, pipe count and project name
 * into account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Localization;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.Groups;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Piping.Common.SelectEquipment;
using Prisarix.Piping.Common.SelectEquipment.ViewModel;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Localization;
using Prisarix.WS.DbObjects;
#pragma warning disable CS0618

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.SelectEquipmentItems;

[DeviceGroupItem( typeof(HeatingSmoothPipeCaseGroupItem) )]
class HeatingSmoothPipeCaseSelectEquipment : IDeviceNode, IDeviceNodeParams
{
    private readonly SmoothPipesCaseCalcDeviceModelObject _deviceModel;

    public HeatingSmoothPipeCaseSelectEquipment( SmoothPipesCaseCalcDeviceModelObject modelObject )
    {
        _deviceModel = modelObject;
    }

    /// <summary>
    /// Each node stands for one register, so the count is fixed at 1.
    /// </summary>
    public double Count => 1;

    public string Title => _deviceModel.DeviceName;

    public string MeasureUnit => PipingDBLocalizationDictionary.ШтБезРазмера.GetLocalizedString();

    public string Category => HtNetsLocalizationDictionary.РегистрИзГладкихТруб.GetLocalizedString();

    public IAcadObject ObjectOnPlan => _deviceModel.RealNode;

    private SmoothPipesCase? SmoothPipesCase => ObjectOnPlan as SmoothPipesCase;

    public int DbId
    {
        get => SmoothPipesCase.PrimaryPipeId;
        set
        {
            SmoothPipesCase.PrimaryPipeId = value;
            SmoothPipesCase.SaveMe();
        }
    }

    public int SecondDbId
    {
        get => SmoothPipesCase.DischargePipeId;
        set
        {
            SmoothPipesCase.DischargePipeId = value;
            SmoothPipesCase.SaveMe();
        }
    }

    public Type DbIdType => typeof(DbPipe);

    /// <summary>
    /// Selected only when both the main and the connection pipe resolve in the pipe database.
    /// </summary>
    public bool IsSelected => !Errors.Any() && !SecondErrors.Any();

    /// <summary>
    /// Yields a single "pipe not selected" message when the lookup for DbId returns null, and an
    /// empty list otherwise; a new list is built on each read.
    /// </summary>
    public List<string> Errors => PipeProjectDatabase.DbPipe.GetPipe(DbId) != null ? new List<string>() : new List<string> { CaeProjectLocalizationDictionary.ТрубаНеВыбрана.GetLocalizedString() };

    public IDbObject? Db => PipeProjectDatabase.DbPipe.GetPipe( DbId );

    /// <summary>
    /// Always reports processed; assignments are ignored.
    /// </summary>
    public bool IsProcessed { get => true; set { } }

    public List<string> SecondErrors => PipeProjectDatabase.DbPipe.GetPipe(SecondDbId) != null ? new List<string>() : new List<string> { CaeProjectLocalizationDictionary.ТрубаНеВыбрана.GetLocalizedString() };

    public int PipesCount => SmoothPipesCase.PipesCount;

    public bool IsEquals( IDeviceNode otherNode )
    {
        if (otherNode is not HeatingSmoothPipeCaseSelectEquipment node)
        {
            return false;
        }

        // Register-specific fields are compared first; the shared comparison in
        // DeviceNodeExtensions.AreNodesEqual runs only when they all match.
        return SecondDbId == node.SecondDbId   
            && PipesCount == node.PipesCount 
            && SmoothPipesCase.ProjectName == node.SmoothPipesCase .ProjectName
            && DeviceNodeExtensions.AreNodesEqual(this, otherNode);
    }
}

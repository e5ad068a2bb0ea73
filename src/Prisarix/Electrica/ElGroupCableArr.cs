/*
 * Shows several connected ElGroupCable objects as one property-grid object. The constructor takes
 * each cable from the network items and sums length, cable length, additional length and voltage
 * drop into values that stay fixed afterwards. Most other properties read the first cable only.
 * Setters differ in reach: marking settings go to every cable, while selection type, custom wire
 * and the spec flag change only the first cable. PropertyChanged is raised only when the custom
 * wire reference changes, with the name "TreeText".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Prisarix.CAE;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using static Prisarix.ObjectLib.WireCommon.CaeFider.NetTools.GroupNet.PropertyReadOnly.PropertyReadOnly;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Et;
using Prisarix.Studio;
using Math = System.Math;

namespace Prisarix.Electrica
{
  [Prisarix.Utils.Component(Singletone = false)]
  public class ElGroupCableArr : BrineRiaDoMarkingProvider, INotifyPropertyChanged
  {
    /// <summary>
    /// The sum of every cable's Length, fixed at construction.
    /// </summary>
    [PropertyOrder(100)]
    [Property(ReadOnly = true, Text = PlatformLocalizationDictionary.CalcResultFrac, Category = WireCommonLocalizationDictionary.iNewGroup)]
    public double Length
    {
      get;
    }

    [PropertyOrder(109)]
    [Property(ReadOnly = true, Text = WireCommonLocalizationDictionary.Stub439, Category = WireCommonLocalizationDictionary.iNewGroup)]
    public List<ElGroupCable> Cables { get; } = new List<ElGroupCable>();
    
    /// <summary>
    /// The sum of the cables' additional lengths, fixed at construction.
    /// </summary>
    [PropertyOrder(101)]
    [Property(ReadOnly = true, Text = WireCommonLocalizationDictionary.cable573, Category = WireCommonLocalizationDictionary.iNewGroup)]
    public double AddCabelLength
    {
      get;
    }

    [PropertyOrder(102)]
    [Property(ReadOnly = true, Text = WireCommonLocalizationDictionary.HV__502, Category = WireCommonLocalizationDictionary.iNewGroup)]
    public double CableSafeCoef => FirstCable.CableSafeCoef;
    [PropertyOrder(103)]
    [Property(ReadOnly = true, Text = WireCommonLocalizationDictionary.cable574, Category = WireCommonLocalizationDictionary.iNewGroup)]
    public double CableLengthProp => Math.Round(_cableLengthProp, 2);

    [PropertyOrder(104)]
    [Property(ReadOnly = true, Text = WireCommonLocalizationDictionary.QsAR_1085475856, Category = WireCommonLocalizationDictionary.iNewGroup, ExceptApplication = new [] { ApplicationTypeEnum.Electrica})]
    public string TraceName => string.Empty;

    [PropertyOrder(105)]
    [Property(ReadOnly = true, Text = WireCommonLocalizationDictionary.vzi6232565, Category = WireCommonLocalizationDictionary.iNewGroup, ExceptApplication = new[] { ApplicationTypeEnum.Electrica })]
    public string Icalc => DoubleParser.ToString(Math.Round(FirstCable.Icalc, 2), null) + " A";

    /// <summary>
    /// The sum of each cable's dUthis; DeltaUPrp rounds it to three decimals and adds " %".
    /// </summary>
    public double DeltaU { get; }

    [PropertyOrder(106)]
    [Property(Text = WireCommonLocalizationDictionary.cable602, Category = WireCommonLocalizationDictionary.iNewGroup, ReadOnly = true, ExceptApplication = new[] { ApplicationTypeEnum.Electrica })]
    public string DeltaUPrp => DoubleParser.ToString(Math.Round(DeltaU, 3), null) + " %";

    [PropertyOrder(107)]
    [Property(Text = "Sin", Category = WireCommonLocalizationDictionary.iNewGroup, ReadOnly = true, ExceptApplication = new[] { ApplicationTypeEnum.Electrica })]
    public string Sin => DoubleParser.ToString(Math.Round(FirstCable.SinPhi, 2), null);

    [PropertyOrder(108)]
    [Property(Text = "Cos", Category = WireCommonLocalizationDictionary.iNewGroup, ReadOnly = true, ExceptApplication = new[] { ApplicationTypeEnum.Electrica })]
    public string Cos => DoubleParser.ToString(Math.Round(FirstCable.CosPhi, 2), null);

    [PropertyOrder(200)]
    [Property(Text = PlatformLocalizationDictionary.Stub98, Category = WireCommonLocalizationDictionary.cable562, ReadOnly = true)]
    public string WireMark => FirstCable.WireMark;

    [PropertyOrder(201)]
    [Property(Text = WireCommonLocalizationDictionary.cable137, Category = WireCommonLocalizationDictionary.cable562, ReadOnly = true)]
    public string ConductsDesignation => FirstCable.ConductsDesignation;

    [PropertyOrder(202)]
    [Property(Text = WireCommonLocalizationDictionary.Stub440, Category = WireCommonLocalizationDictionary.cable562, ReadOnly = true)]
    public int CableNumber => FirstCable.CabelNumber;

    [PropertyOrder(203)]
    [Property(ReadOnly = true, Text = WireCommonLocalizationDictionary.cable139, Category = WireCommonLocalizationDictionary.cable562)]
    public string CableThreadsData => FirstCable.CableThreadsData;

    [PropertyOrder(205)]
    [Property(Text = WireCommonLocalizationDictionary.cableObjectSelectionType, Category = WireCommonLocalizationDictionary.cable562)]
    public CableSelectionType SelectionType
    {
      get => FirstCable.SelectionType;
      // Changes only the first cable, even when the group holds several.
      set => FirstCable.SelectionType = value;
    }

    [PropertyOrder(206)]
    [Property(Text = WireCommonLocalizationDictionary.cable562, Category = WireCommonLocalizationDictionary.cable562, EditorType = typeof(SelectObjectEditor<CustomWireSelector>), HasResetMenuItem = true)]
    public ElWire CustomWire
    {
      get => FirstCable.CustomWire;
      // The notification fires only for a different reference, so assigning the same wire again
      // raises nothing.
      set
      {
        if (ReferenceEquals(FirstCable.CustomWire, value) == false)
        {
          FirstCable.CustomWire = value;
          OnPropertyChanged("TreeText");
        }
      }
    }

    [PropertyOrder(207)]
    [Property(Text = PlatformLocalizationDictionary.CheckStatusColumn, Category = WireCommonLocalizationDictionary.cable562)]
    public bool IsSpec
    {
      get => FirstCable.IsSpec;
      set => FirstCable.IsSpec = value;
    }

    public override string ToString()
    {
      // A localized template filled with the rounded summed length.
      return string.Format(WireCommonLocalizationDictionary.cable566.GetLocalizedString(), DoubleParser.ToString(CableLengthProp, null));
    }

    /// <summary>
    /// Throws InvalidOperationException when Cables is empty, so every property that reads it
    /// requires at least one cable.
    /// </summary>
    private ElGroupCable FirstCable => Cables.First();

    [CanBeNull]
    public ElWire SelectCustomWire()
      => FirstCable.SelectCustomWire();

    public ElGroupCableArr([NotNull][ItemNotNull]List<EtConnNetItem> cables)
    {
      // A null item or a PropertyObject that is not an ElGroupCable makes the cast yield null, and
      // the constructor throws NullReferenceException.
      foreach (var cable in cables.Select(c => c.PropertyObject as ElGroupCable))
      {
        if (cable == null)
          throw new NullReferenceException("EtConnNetItem.PropertyObject must be ElGroupCable");
        Cables.Add(cable);
        Length += cable.Length;
        _cableLengthProp += cable.CableLength;
        AddCabelLength += cable.AddCabelLength;
        DeltaU += cable.dUthis;
      }
    }

    /// <summary>
    /// Assigned only inside the constructor loop, as readonly allows.
    /// </summary>
    private readonly double _cableLengthProp;

    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName = null)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Stores the value and raises PropertyChanged with the caller's name only when the value
    /// differs by the default comparer, and returns whether it changed.
    /// </summary>
    protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
    {
      if (EqualityComparer<T>.Default.Equals(field, value)) return false;
      field = value;
      OnPropertyChanged(propertyName);
      return true;
    }

    [PropertyOrder(100)]
    [Property(Text = PlatformLocalizationDictionary.IsDoMarkingTitle, Category = PlatformLocalizationDictionary.ColumnMarkingTitle)]
    public bool IsDoMarking
    {
      get => FirstCable.IsDoMarking;
      // Reads come from the first cable, but writes go to every cable, so reading back after a
      // write gives the new value for all of them.
      set => Cables.ForEach(cable => cable.IsDoMarking = value);
    }

    [PropertyOrder(101)]
    [Property(Text = PlatformLocalizationDictionary.ColumnMarkingTitle, Category = PlatformLocalizationDictionary.ColumnMarkingTitle)]
    [DynamicPropertyReadOnly(typeof(IsDoAutomaticMarking))]
    public string Marking
    {
      get => FirstCable.Marking;
      // Same pattern as IsDoMarking: the first cable is read and all cables are written.
      // DynamicPropertyReadOnly ties whether the grid locks this field to IsDoAutomaticMarking.
      set => Cables.ForEach(cable => cable.Marking = value);
    }
  }
}

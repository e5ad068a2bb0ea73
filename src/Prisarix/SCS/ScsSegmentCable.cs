/*
 * A segment cable tied to a database cable record through PowerDbId, with its net, master and out
 * references, a count of parallel cables and a marking. Marking is the same value as Label. When
 * CableCount is above one, the thread-label generator adds a suffix per cable to form SingleLabel,
 * SingleLabelML and LabelList. MasterPort resolves the master reference through the net and feeds
 * MasterName, ElBoardLabel and ElGroupNumber. VolumeInfos is filled from outside by
 * ScsCableVolumeAttachment.AttachCables. MarkRemove and CheckModify work as a pair that detects
 * whether the cable count changed between them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Db.DbObjects;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Electrica;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using PropertyAttribute = Prisarix.Reflection.PropertyAttribute;

namespace Prisarix.SCS
{
	[NoteTable(Text = WireCommonLocalizationDictionary.CAB, Visible = false)]
	[UgoType(2089, Text = WireCommonLocalizationDictionary.CAB, Version = Version)]
	public sealed class ScsSegmentCable : RefToDbObject, ILabeledObject, BrineRiaDoMarkingProvider, INetObject
	{
		/// <summary>
		/// Set by both constructors and replaceable through SetNet; MasterPort opens objects
		/// through it.
		/// </summary>
		private IAcadNet _net;
		public const int Version = 4;

		public string PueCableGroup { get; set; } = string.Empty;
		
		public List<GroomingVolumeItem> VolumeItems { get; } = new List<GroomingVolumeItem>();

		/// <summary>
		/// Rebuilt by ScsCableVolumeAttachment.AttachCables; VolumeLabels reads the labels from
		/// here.
		/// </summary>
		public List<SegmentCableVolumeInfo> VolumeInfos { get; } = new List<SegmentCableVolumeInfo>();
		
		/// <summary>
		/// -1 means no record; DbId and GetDbId both read and write this value.
		/// </summary>
		[UgoProperty]
		public int PowerDbId { get; set; } = -1;
		
		[UgoProperty]
		public int ControlDbId { get; set; } = -1;
		
		[UgoProperty]
		public int InfoDbId { get; set; } = -1;

		[UgoProperty]
		public string Label { get; set; } = string.Empty;

		[UgoProperty(DefValue = true)]
		[Reflection.Property(Text = PlatformLocalizationDictionary.IsDoMarking, Category = PlatformLocalizationDictionary.CategoryOptions)]
		public bool IsDoMarking { get; set; } = true;

		[NoteField(Text = PlatformLocalizationDictionary.DbIdInfo)]
		public IDbCable Db => DbRef as IDbCable;

		/// <summary> Связанный асад </summary>
		public IAcadNet Net => _net;

		/// <summary>
		/// Both references point at this cable.
		/// </summary>
		public ScsSegmentCable(IAcadNet net)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
			_net = net;
			MasterIdRef = new AcadObjectRef(this);
			OutIdRef = new AcadObjectRef(this);
		}

		/// <summary>
		/// Both references point at the owner, and the net comes from the owner.
		/// </summary>
		public ScsSegmentCable(INetObject owner)
		{
			Guard.ThrowIf.Argument.IsNull(owner, nameof(owner));
			_net = owner.Net;
			MasterIdRef = new AcadObjectRef(owner);
			OutIdRef = new AcadObjectRef(owner);
		}

		protected override IDbObject EmptyDbRef()
		{
			return ElWire.EmptyObjRef;
		}

		[Obsolete]
		[UgoProperty]
		public GlobalId MasterId { get; set; }

		[UgoProperty(PrpType = PropertyType.Ref)]
		public AcadObjectRef MasterIdRef { get; set; }

		[Obsolete]
		[UgoProperty]
		public GlobalId OutId { get; set; }

		[UgoProperty(PrpType = PropertyType.Ref)]
		public AcadObjectRef OutIdRef { get; set; }

		public IPort MasterPort
		{
			// Returns null when the master id is null, when the validator reports the object as
			// not alive, when the opened object is not an IPort, or when the lookup throws. Each
			// read opens the object again.
			get
			{
				if(MasterIdRef.AcId.IsNull)
					return null;
				try
				{
					var validator = CwPlatform.ResolveNotNull<IObjectLiveValidator>();

					if(!validator.IsObjectAlive(MasterIdRef.AcId))
						return null;
					return _net.OpenObject(MasterIdRef.AcId) as IPort;
				}
				catch(Exception)
				{
					return null;
				}
			}
		}

		public IFidersShell MasterPortShell
		{
			get
			{
				var masterObject = MasterPort as IAcadObject;
				return masterObject?.MainOwner as IFidersShell;
			}
		}

		/// <summary> Тип кабеля </summary>
		[UgoProperty]
		public CableTypeEnum CableType { get; set; }

		[UgoProperty]
		public CableTypeEnum ConnectionType { get; set; }

		[UgoProperty]
		public ApplicationTypeEnum AppType { get; set; }

		/// <summary>
		/// Distinct labels joined with ", ", e.g. infos V1, V2, V1 give "V1, V2"; no infos give an
		/// empty string.
		/// </summary>
		public string VolumeLabels => VolumeInfos.Select(v => v.VolumeLabel).Distinct().Aggregate(string.Empty, (current, volumeLabel) => current + volumeLabel + ", ").TrimEnd(',', ' ');

		[UgoProperty]
        [PropPageButton(Text = PlatformLocalizationDictionary.DbIdInfo, Icon = Prisarix.Data.Images.DbEdit, HandlerType = typeof(DbIdEditorButtonHandler))]
        [Property(Text = PlatformLocalizationDictionary.DbIdInfo, Category = WireCommonLocalizationDictionary.CATEGORY_CABLE, ReadOnly = true)]
		[System.ComponentModel.Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [System.ComponentModel.TypeConverter(typeof(DbIdConverterWithSelector<ElWireSelector>))]
		[PropertyOrder(101)]
		public new int DbId
		{
			get => PowerDbId;
			set => PowerDbId = value;
		}

		protected override int GetDbId() => PowerDbId;

		[NoteField(Text = WireCommonLocalizationDictionary.OneLabelCable)]
		public string SingleLabel
		{
			// With Marking "K1", count 3, dash separator and letter style this yields "K1
			// (-а,-б,-в)". A count of 0 or less skips the loop and gives "K1 ()".
			get
			{
				if (CableCount == 1)
					return Marking;

				var thread = string.Empty;

				for (var i = 0; i < CableCount; i++)
				{
					if(!string.IsNullOrEmpty(thread))
						thread += ",";
					thread += ScsSegmentCableThreadLabelGenerator.GetThreadLabel(i, CableCount);
				}

				return string.Format("{0} ({1})", Marking, thread);
			}
		}
		
		[NoteField(Text = WireCommonLocalizationDictionary.OneLabelCableArray)]
		public List<string> SingleLabelML
		{
			// Count 3 gives "K1-а", "K1-б", "K1-в"; a count of 0 or less gives an empty list.
			get
			{
				var result = new List<string>();

				if (CableCount == 1)
					result.Add(Marking);
				else
				{
					for (var i = 0; i < CableCount; i++)
						result.Add(GetMarkingByCableNumber(i));
				}
				return result;
			}
		}

		/// <summary>
		/// The generator throws when the number is outside 0 to CableCount-1.
		/// </summary>
		public string GetMarkingByCableNumber(int cableThreadNumber)
		{
			return Marking + ScsSegmentCableThreadLabelGenerator.GetThreadLabel(cableThreadNumber, CableCount);
		}

		[NoteField(Text = WireCommonLocalizationDictionary.LabelList)]
		public List<string> LabelList
		{
			// Produces the same strings as SingleLabelML.
			get
			{
				var list = new List<string>();

				if (CableCount == 1)
				{
					list.Add(Marking);
					return list;
				}

				for (var i = 0; i < CableCount; i++)
					list.Add(string.Format("{0}{1}", Marking, ScsSegmentCableThreadLabelGenerator.GetThreadLabel(i, CableCount)));

				return list;
			}
		}

		public string Comment { get; set; }

		[Property(Text = PlatformLocalizationDictionary.CategoryOptions, Category = PlatformLocalizationDictionary.CategoryOptions)]
		[DynamicPropertyReadOnly(typeof(Prisarix.ObjectLib.WireCommon.CaeFider.NetTools.GroupNet.PropertyReadOnly.PropertyReadOnly.IsDoAutomaticMarking))]
		public string Marking
		{
			get { return Label; }
			set { Label = value; }
		}

		public Type DbIdType => typeof(ElWire);

		public IDataObject DbIdDataObjectSelector()
		{
			return CwPlatform.ResolveNotNull<IDatabaseProxyComponent>().SelectDataObject(typeof(ElWire));
		}

		internal void SetNet(IAcadNet acadNet)
		{
			Guard.ThrowIf.Argument.IsNull(acadNet, nameof(acadNet));
			_net = acadNet;
		}

		[NoteField(Text = WireCommonLocalizationDictionary.CABLE_COUNTX)]
		public string CableCountStrX => CableCount > 1 ? $"{CableCount}x" : string.Empty;

		public override string ToString()
		{
			return Db.DbName;
		}

		[Property(Text = "CableCount")]
		[UgoProperty]
		[NoteField(Text = WireCommonLocalizationDictionary.CABLE_COUNT)]
		public int CableCount { get; set; } = 1;
		
		[Property( Text = "SegId" )]
		[UgoProperty]
		public int SegId { get; set; }
		
		/// <summary> Является возвратным кабелем питания </summary>
		[Property(Text = "IsReturnCable")]
		[UgoProperty]
		public bool IsReturnCable { get; set; }

		/// <summary> Имя источника </summary>
		[NoteField(Text = WireCommonLocalizationDictionary.SOURCE)]
		public string MasterName
		{
			get
			{
				var port = MasterPort;
				return port != null ? port.OutLabel : string.Empty;
			}
		}

		/// <summary> Обозначение щита эл.питания </summary>
		[NoteField(Text = WireCommonLocalizationDictionary.BoardLabel)]
		public string ElBoardLabel
		{
			get
			{
				var fiderInfo = MasterPort as IPowerCableFiderInfo;
				return fiderInfo != null ? fiderInfo.BoardLabel : string.Empty;
			}
		}

		/// <summary> Номер группы </summary>
		[NoteField(Text = WireCommonLocalizationDictionary.GroupNumber)]
		public string ElGroupNumber
		{
			get
			{
				var fiderInfo = MasterPort as IPowerCableFiderInfo;
				return fiderInfo != null ? fiderInfo.FiderGroupNumber : string.Empty;
			}
		}

		public bool MarkedRemove { get; private set; }

		/// <summary>
		/// Saves the count and zeroes it. A repeated call returns early, so the saved count is not
		/// overwritten with 0.
		/// </summary>
		public void MarkRemove()
		{
			if (MarkedRemove)
				return;
			MarkedRemove = true;
			MarkedCableCount = CableCount;
			CableCount = 0;
		}

		/// <summary>
		/// Returns false if MarkRemove was not called. Otherwise it clears the mark and compares
		/// the current count with the saved one: saved 2 and reset to 2 gives false, while 3 or a
		/// count left at 0 gives true. It never restores the count itself.
		/// </summary>
		public bool CheckModify()
		{
			if (!MarkedRemove)
				return false;
			MarkedRemove = false;
			var modify = MarkedCableCount != CableCount;
			MarkedCableCount = 0;
			return modify;
		}

		private int MarkedCableCount { get; set; }
	}
}

namespace Prisarix.SCS {
	using System;
	using Prisarix.Acad;
	using Prisarix.Extensions;
	using Prisarix.ObjectLib.SCS.Db.DbPorts;
	using Prisarix.ObjectLib.WireCommon;
	using Prisarix.Reflection;
	using Prisarix.ObjectLib.SCS.Db;
	using Prisarix.Utils;
	using Prisarix.ObjectLib.SCS.Db.Localization;
	using Prisarix.ObjectLib.WireCommon.Db.Localization;

	/// <summary>
	/// Параметры пары для розеток
	/// </summary>
	[Serializable]
	[UgoType(2034, Text = ObjectLibScsLocalizationDictionary.ПараПлинтаПрофайлаСКС, Version = 1)]
	public class ScsPlintPair {
		/// <summary>
		/// версия
		/// </summary>
		public const Int32 Version = 1;
		/// <summary>
		/// Подключено
		/// </summary>
		[UgoProperty]
		[Reflection.Property(Text = ObjectLibScsLocalizationDictionary.Используется_, Category = PlatformLocalizationDictionary.Characteristics, ReadOnly = true)]
		public Boolean IsConnected {
			get { return _isConnected; }
			set { _isConnected = value; }
		}

		/// <summary>
		/// Номер порта
		/// </summary>
		[UgoProperty]
		[Reflection.Property(Text = ObjectLibScsLocalizationDictionary.НомерПары, Category = PlatformLocalizationDictionary.Characteristics, ReadOnly = true)]
		public Int32 PairPort {
			get { return _pairPort; }
			set { _pairPort = value; }
		}

		/// <summary>
		/// Номер кабеля, каторый занимает данная пара
		/// </summary>
		[UgoProperty]
		[Reflection.Property(Text = WireCommonLocalizationDictionary.CordNumber, Category = PlatformLocalizationDictionary.Characteristics, ReadOnly = true)]
		public String UsingCord {
			get { return _usingCord; }
			set { _usingCord = value; }
		}

		/// <summary>
		/// Тип кабеля
		/// </summary>
		[UgoProperty]
		[Reflection.Property(Text = WireCommonLocalizationDictionary.CordType, Category = PlatformLocalizationDictionary.Characteristics, ReadOnly = true)]
		public String UsingCordType {
			get { return _usingCordType; }
			set { _usingCordType = value; }
		}

		/// <summary>
		/// Номер пары
		/// </summary>
		[UgoProperty]
		[Reflection.Property(Text = ObjectLibScsLocalizationDictionary.ИспользуемаяПара, Category = PlatformLocalizationDictionary.Characteristics, ReadOnly = true)]
		public Int32 UsingPair {
			get { return _usingPair; }
			set { _usingPair = value; }
		}

		/// <summary>
		/// Длинна кабеля
		/// </summary>
		[UgoProperty]
		public Double CabelLength {
			get { return _cordLength; }
			set { _cordLength = value; }
		}
		
		/// <summary>
		/// Длинна кабеля
		/// </summary>
		[Reflection.Property(Text = WireCommonLocalizationDictionary.Length, Category = PlatformLocalizationDictionary.Characteristics, ReadOnly = true)]
		public String CabelLengthPrp {
			// Rounds the stored length up before formatting, so 120.2 is shown as 121; the stored
			// value is in centimetres and keeps its fraction.
			get { return DoubleParser.ToString(Math.Ceiling(_cordLength), null); }
		}

		/// <summary>
		/// Розетка №
		/// </summary>
		[UgoProperty]
		[Reflection.Property(Text = ObjectLibScsLocalizationDictionary.До_НомерПорта, Category = WireCommonLocalizationDictionary.ConnectTo, ReadOnly = true)]
		public Int32 PortTo {
			get { return _portTo; }
			set { _portTo = value; }
		}

		/// <summary>
		/// Розетка №
		/// </summary>
		[UgoProperty]
		[Reflection.Property(Text = ObjectLibScsLocalizationDictionary.До_НомерПорта, Category = WireCommonLocalizationDictionary.ConnectTo, ReadOnly = true)]
		public String PortNameTo {
			get { return _portNameTo; }
			set { _portNameTo = value; }
		}

		/// <summary>
		/// Панель №
		/// </summary>
		[UgoProperty]
		[Reflection.Property(Text = ObjectLibScsLocalizationDictionary.До_НомерПанели, Category = WireCommonLocalizationDictionary.ConnectTo, ReadOnly = true)]
		public String PanelTo {
			get { return _panelTo; }
			set { _panelTo = value; }
		}

		/// <summary>
		/// Корпус
		/// </summary>
		[UgoProperty]
		[Reflection.Property(Text = ObjectLibScsLocalizationDictionary.До_НомерШкафa, Category = WireCommonLocalizationDictionary.ConnectTo, ReadOnly = true)]
		public String ShellTo {
			get { return _shellTo; }
			set { _shellTo = value; }
		}

		/// <summary>
		/// Помещение, где расположена панель
		/// </summary>
		[UgoProperty]
		[Reflection.Property(Text = ObjectLibScsLocalizationDictionary.До_НомерКомнаты, Category = WireCommonLocalizationDictionary.ConnectTo, ReadOnly = true)]
		public String RoomTo {
			get { return _roomTo; }
			set { _roomTo = value; }
		}

		/// <summary>
		/// Порт, к которому подключено
		/// </summary>
		public ScsPort PairScsPort {
			get { return _pairScsPort; }
			set { _pairScsPort = value; }
		}

		/// <summary>
		/// Номер кабеля, каторый занимает данная пара
		/// </summary>
		public Int32 CordNumber { get; set; }

		/// <summary>
		/// Id объекта Shell (оборудования) к которому подключено
		/// </summary>
		public GlobalId ShellToId { get; set; }

		#region Поля 
		/// <summary>
		/// Plain fields back the properties so the serialized state holds them directly; changing
		/// names or types affects stored objects of this version.
		/// </summary>
		private Boolean _isConnected;
		private Int32 _pairPort;
		private String _usingCord = String.Empty;
		private String _usingCordType = String.Empty;
		/// <summary>
		/// Zero here means the pair is not formed, so a valid pair number starts at one.
		/// </summary>
		private Int32 _usingPair;  //0 означает, что пара не сформована
		private Double _cordLength;  //Длинна в см
		private Int32 _portTo;
		//данные параметры заполняются только при открытии результатов
		private String _panelTo = String.Empty;
		private String _portNameTo = String.Empty;
		private String _shellTo = String.Empty;
		private String _roomTo = String.Empty;
		private ScsPort _pairScsPort;

		#endregion Поля 
	}
}

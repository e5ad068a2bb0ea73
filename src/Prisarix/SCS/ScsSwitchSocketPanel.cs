namespace Prisarix.SCS {
	using System.Collections.Generic;
	using System;
	using System.Drawing.Design;
	using Prisarix.Acad;
	using System.ComponentModel;
	using Prisarix.Acad.BuildingModel;
	using Prisarix.CAE.Db.Evos.Attributes;
	using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
	using Prisarix.CAE.Model.BoM.Spec;
	using Prisarix.Data;
	using Prisarix.Data.UI;
	using Prisarix.ObjectLib.SCS.Db;
	using Prisarix.ObjectLib.SCS.Db.DbPanels;
	using Prisarix.Platform.Platform;
	using Prisarix.Reflection;
	using Prisarix.Utils;
	using Prisarix.ObjectLib.SCS.Db.Localization;
	using Prisarix.ObjectLib.WireCommon.Db.Localization;
	using IContainer = Prisarix.Platform.Platform.IContainer;
	/// <summary>
	/// Панель со слотами для розеток.
	/// </summary>
	[Serializable]
	[DbMapType(typeof(DbScsSwitchSocketPanel))]
	[SpecTable(Text = ObjectLibScsLocalizationDictionary.ПанелиБлокиРозеток, Category = WireCommonLocalizationDictionary.Scs)]
	[UgoType(2014, Text = ObjectLibScsLocalizationDictionary.ПанельБлокаРозеток, Version = Version)]
	[EvosProductInstance(typeof(SimpleDbProductInstancePublisher))]
	public sealed class ScsSwitchSocketPanel : ScsSwitchPanel, IBuildingModelObjectProvider {
		/// <summary>
		/// Версия.
		/// </summary>
		public const Int32 Version = 17;



		/// <summary>
		/// Объект, соответствующий элементу базы данных
		/// </summary>
		[SpecField(Text = PlatformLocalizationDictionary.BindingToDb)]
		public DbScsSwitchSocketPanel Db {
			get { return DbRef as DbScsSwitchSocketPanel; }
		}



		/// <summary>
		/// Создание пустой ссылки на объект класса DbScsSwitchSocketPanel
		/// </summary>
		/// <returns></returns>
		protected override IDbObject EmptyDbRef() {
			return DbScsSwitchSocketPanel.EmptyObjRef;
			}



		#region Конструкторы



		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="net">Ссылка на сеть.</param>
		/// <param name="container">Контейнер.</param>
		public ScsSwitchSocketPanel(IAcadNet net, IContainer container) : base(net, container) {
			// This panel is neither master nor slave in the net, unlike the base panels, and is
			// always markable.
			IsMaster = false;
			IsSlave = false;
			_isMarkablePanel = true;
		}

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="net"></param>
		public ScsSwitchSocketPanel(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IContainer>()) { }
		#endregion Конструкторы



		/// <summary>
		/// Реализовывает свойство TextColor для разных панелей
		///对于不同的面板实现TextColor属性
		/// </summary>
		public override CwColor TextColor {
			get { return PanelColorResolver.GetColor(this); }
			}

		/// <summary>
		/// Параметр класса SwitchSocketPanel.
		/// </summary>
		[Property(Text = PlatformLocalizationDictionary.BindingToDb, Category = PlatformLocalizationDictionary.Characteristics, HasResetMenuItem = true)]
		[PropertyOrder(102)]
		[PropPageButton(Text = PlatformLocalizationDictionary.BindingToDb, Icon = Prisarix.Data.Images.DbEdit, HandlerType = typeof(DbIdEditorButtonHandler))]
		[RefreshProperties(RefreshProperties.All)]
		[Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
		[TypeConverter(typeof(DbIdConverterWithSelector<ScsSocetPanelDbIdPropSelector>))]
		public Int32 DbIdProp {
			get { return DbId; }
			// Setting the id reloads the object at once, so the catalogue data behind Db follows
			// the new id.
			set { DbId = value; Load(); }
			}

		/// <summary>
		/// Возвращает тип селектора таблицы DbId.
		/// </summary>
		public Type DbIdPropType {
			// Gives the class of the empty reference, the same type the DbId selector uses for
			// this panel.
			get { return EmptyDbRef().GetType(); }
			}

		public override bool IsCanRemoveObj {
			get { return true; }
			}

		public override Enum Image {
			get { return ObjectLib.SCS.Db.Images.SocketPanel; }
			}

		/// <summary>
		/// Заполнение списка портов панели.
		/// </summary>
		public override void FillPanelPorts() {
			}


		/// <summary>
		/// Создает объекты модели для каждого объекта класса
		/// </summary>
		public List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context) {
			// Returns a new empty list, so this panel adds no objects to the building model.
			return new List<IBuildingModelObject>();
			}
		}
	}

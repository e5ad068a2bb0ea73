/*
 * Base class for input boards. It takes the shell's width, depth, name and protection degree from
 * the attached DbElInputBoard record. It also exposes the database id to the property grid through
 * a type editor and converter.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Equipment.Boards;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.Electrica
{
	public abstract class ElInputBoard : ElBaseBoard
	{
		public const int Version = 34;

		[SpecField(Text = PlatformLocalizationDictionary.Type)]
		public DbElInputBoard? Db => DbRef as DbElInputBoard;

		/// <summary>
		/// A new board starts with the localized Boards title.
		/// </summary>
		protected ElInputBoard(IAcadNet net) : base(net)
		{
			TitleName = ElsLocalizationDictionary.Boards.GetLocalizedString();
		}

		public override ElBoardType GetBoardType()
		{
			return ElBoardType.BLOCK_TYPE;
		}

		[PropertyOrder(110)]
		[Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.Type, Category = PlatformLocalizationDictionary.Other, HasResetMenuItem = true, ReadOnly = false)]
		[PropPageButton(Text = PlatformLocalizationDictionary.Type, Icon = Images.SenseAllFlangeButtonIcon, HandlerType = typeof(BusTypeDbIdChangerButtonHandler))]
		[RefreshProperties(RefreshProperties.All)]
		[Editor(typeof(DbIdEditor<BusTypeDbIdChangerButtonHandler>), typeof(UITypeEditor))]
		[TypeConverter(typeof(DbIdConverterWithSelector<InputBoardDbIdPrpSelector>))]
		[NotEditableId]
		public int DbIdPrp
		{
			// Passes straight through to DbId, so this property only adds the property grid
			// attributes above.
			get => DbId;
			set => DbId = value;
		}

		/// <summary>
		/// Derived from EmptyDbRef, so a subclass that returns its own empty record changes the id
		/// type the property grid uses.
		/// </summary>
		public Type DbIdPrpType
		{
			get { return EmptyDbRef().GetType(); }
		}

		protected override double BoardSizeX => Db.DbWidth;
		protected override double BoardSizeY => Db.DbDepth;

		public override string ShellDbName => Db.DbName;

		/// <summary>
		/// Gives an empty string when the record has no safe degree set.
		/// </summary>
		public override string ShellIpName => Db.DbSafeDegree != null ? Db.DbSafeDegree.Degree : string.Empty;
	}
}

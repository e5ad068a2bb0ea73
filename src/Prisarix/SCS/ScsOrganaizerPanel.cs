/*
 * Defines a cable-organizer panel mapped to the DbScsOrganaizerPanel database type and listed in
 * the specification, plus two selectors that tell DbId property editors which database type to
 * offer. The panel is created neither master nor slave and markable. Assigning DbIdProp stores the
 * id and reloads the panel. ScsOrgPanelDbIdPropSelector takes its type from the panel's
 * DbIdPropType, which comes from the empty reference returned by EmptyDbRef, while
 * ScsPanelDbUtilityIdSelector reads DbUtilityIdType from any ScsPanel. The panel contributes no
 * objects to the building model.
 */
using System.ComponentModel;
using System.Drawing.Design;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Attributes;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Common.Extensions;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.Reflection;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.SCS
{

    /// <summary>
    /// Организатор ввода на панели
    /// </summary>
    [Serializable]
    [DbMapType(typeof(DbScsOrganaizerPanel))]
    [SpecTable(Text = WireCommonLocalizationDictionary.КабельныеОрганизаторы, Category = WireCommonLocalizationDictionary.Панели)]
    [UgoType(2013, Text = WireCommonLocalizationDictionary.КабельныеОрганизаторы, Version = Version)]
    public sealed class ScsOrganaizerPanel : ScsPanel, IBuildingModelObjectProvider
    {
        public const int Version = 11;

        #region ctors

        /// <summary>
        /// Создает и инициализирует новый экземпляр класса класса <see cref="ScsOrganaizerPanel"/>.
        /// </summary>
        public ScsOrganaizerPanel([NotNull]IAcadNet net) : base(net)
        {
            IsMaster = false;
            IsSlave = false;
            _isMarkablePanel = true;
        }

        #endregion

        #region Model

        [SpecField(Text = PlatformLocalizationDictionary.DbId)]
        public DbScsOrganaizerPanel Db => DbRef as DbScsOrganaizerPanel;

        protected override Data.IDbObject EmptyDbRef()
        {
            return DbScsOrganaizerPanel.EmptyObjRef;
        }

        public override CwColor TextColor
        {
            get
            {
                // When a resolver is set it alone decides the colour; otherwise the base panel
                // colour is used.
                if (TextColorResolver != null)
                {
                    return TextColorResolver.GetColor(this);
                }
                return base.TextColor;
            }
        }

        #endregion

        #region PropertyList

        [PropPageButton(Text = PlatformLocalizationDictionary.DbId, HandlerType = typeof(DbIdEditorButtonHandler), Icon = Prisarix.Data.Images.DbEdit)]
        [Property(Text = PlatformLocalizationDictionary.DbId, HasResetMenuItem = true, Category = PlatformLocalizationDictionary.General)]
        [PropertyOrder(102)]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(DbIdConverterWithSelector<ScsOrgPanelDbIdPropSelector>))]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
        public int DbIdProp
        {
            get { return DbId; }
            set
            {
                DbId = value;
                // Load runs after every assignment, so the panel's data is re-read for the new id,
                // and RefreshProperties.All makes the property grid refresh all properties
                // afterwards.
                Load();
            }
        }

        public Type DbIdPropType
        {
            // The type of the empty reference is what the selector hands to the DbId editor.
            get { return EmptyDbRef().GetType(); }
        }

        #endregion

        #region IContainer member

        public override bool IsCanRemoveObj
        {
            get { return true; }
        }

        public override Enum Image
        {
            get { return ObjectLib.WireCommon.Db.Images.PanelOrganaizer; }
        }

        #endregion

        public List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            // A new empty list on every call, so organizer panels add nothing to the building
            // model.
            return new List<IBuildingModelObject>();
        }
    }

    public class ScsOrgPanelDbIdPropSelector : IObjectTypeSelector
    {
        private readonly ScsOrganaizerPanel _organaizerPanel;

        public ScsOrgPanelDbIdPropSelector(ScsOrganaizerPanel organaizerPanel)
        {
            // A null panel throws here rather than later in SelectType.
            Guard.ThrowIf.Argument.IsNull(organaizerPanel, "organaizerPanel");
            _organaizerPanel = organaizerPanel;
        }

        public Type SelectType()
        {
            return _organaizerPanel.DbIdPropType;
        }
    }

    public class ScsPanelDbUtilityIdSelector : IObjectTypeSelector
    {
        private readonly ScsPanel _panel;

        public ScsPanelDbUtilityIdSelector(ScsPanel panel)
        {
            Guard.ThrowIf.Argument.IsNull(panel, "panel");
            _panel = panel;
        }

        public Type SelectType()
        {
            return _panel.DbUtilityIdType;
        }
    }
}

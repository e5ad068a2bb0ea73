/*
 * Property-page view model for fixture settings that keeps one database id and the database type
 * that id belongs to. SetFromType must run first: it creates an instance of the given fixture type
 * through a fresh net's object factory and records the runtime type of its empty database
 * reference as UserDbIdType. That type then keys the last-used options store, extends the page
 * title and feeds the DbId editor through FixtureOptionsDbIdSelector. ProcessEquipment pushes DbId
 * into a placed node and records a last-used entry. SetFromEquipment pulls DbId back from a node,
 * and the toolbar button hands plan selection to the equipment setter service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Acad.FloatingPropertyPage;
using Prisarix.Acad.Net;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Piping.Common.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.Fixture
{
    /// <summary>
    /// опции настроек арматуры.
    /// </summary>
    public sealed class FixtureBaseOptions : FloatingPropertyPageViewModel, IEquipmentProcessor
    {
        /// <summary>
        /// Used only by the toolbar button's click handler.
        /// </summary>
        private readonly IEquipmentSetterService _equipmentSetterService;
        /// <summary>
        /// Resolves DbId to a data object when a last-used label is built.
        /// </summary>
        private readonly IDatabaseProxyComponent _databaseProxyComponent;

        public void ProcessEquipment(IAcadNode node)
        {
            Guard.ThrowIf.Argument.IsNull(node, nameof(node));

            // Nodes that are not TbFixtureBase are left unchanged, yet a last-used entry is still
            // recorded below.
            if (node is TbFixtureBase fixtureBase)
                fixtureBase.DbId = DbId;
            if (UserDbIdType != null)
            {
                // AddData receives SetLastUsedData to fill the entry. The null-conditional skips
                // recording when no store exists for the type.
                LastUsedOptionsService.GetInstanceByType<LastUsedFixtureOptionsItem>(UserDbIdType)?.AddData(SetLastUsedData);
            }
        }

        public void SetFromType(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            try
            {
                IRefToDb objectRef = CwPlatform.ResolveNotNull<IAcadNetFactory>().NewNet().ObjectFactory.CreateObjectInstance(type) as IRefToDb;
                // When the instance is not an IRefToDb, or has no empty reference, UserDbIdType
                // keeps its previous value. Only an exception resets it to null.
                if (objectRef?.EmptyDbRef != null)
                {
                    UserDbIdType = objectRef.EmptyDbRef.GetType();
                }
            }
            catch
            {
                UserDbIdType = null;
            }
        }

        /// <summary>
        /// Установка свойств из узла.
        /// </summary>
        /// <param name="node"></param>
        public void SetFromEquipment(IAcadNode node)
        {
            // Only regulation fixtures supply a DbId here, which is a narrower check than the one
            // in ProcessEquipment. Other nodes, null included, leave DbId untouched.
            if (node is TbRegulationFixtureBase fixture)
                DbId = fixture.DbId;
        }

        public FixtureBaseOptions()
        {
            _equipmentSetterService = CwPlatform.ResolveNotNull<IEquipmentSetterService>();
            _databaseProxyComponent = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>();
        }


        /// <summary>
        /// Null until SetFromType succeeds. Title then shows only the base text.
        /// </summary>
        public Type UserDbIdType { get; private set; }

        public Type DbIdType => UserDbIdType;

        [PropertyOrder(101)]
        [Property(Text = PlatformLocalizationDictionary.ИД_базы_данных, Category = PlatformLocalizationDictionary.ИД_базы_данных, HasResetMenuItem = true)]
        [TypeConverter(typeof(DbIdConverterWithSelector<FixtureOptionsDbIdSelector>))]
        [Editor(typeof(DbIdEditorModal), typeof(System.Drawing.Design.UITypeEditor))]
        public int DbId { get; set; }

        protected override IEnumerable<PropertyGridButtonCommandItem> GetToolStripItems()
        {
            List<PropertyGridButtonCommandItem> cmdItems = new List<PropertyGridButtonCommandItem>();
            PropertyGridButtonCommandItem applyToEquipmentItem = new PropertyGridButtonCommandItem
            {
                Image = Images.Synchronize,
                Text = PipingCommonLocalizationDictionary.ПолучитьПараметрыИзАрматуры.GetLocalizedString<PipingCommonLocalizationDictionary>(),
                ToolTip = PipingCommonLocalizationDictionary.ПолучитьПараметрыИзАрматуры.GetLocalizedString<PipingCommonLocalizationDictionary>()
            };
            applyToEquipmentItem.Click += (s, e) => _equipmentSetterService.InstanceOnPlanSelection(s, e);
            cmdItems.Add(applyToEquipmentItem);
            return cmdItems;
        }



        public override string Title
        {
            get
            {
                string title = PipingCommonLocalizationDictionary.НастройкиАрматуры.GetLocalizedString<PipingCommonLocalizationDictionary>();
                // Example: for a type carrying DataTypeAttribute, the title is the localized base
                // text, a space, and the attribute's localized Text in quotes. Inherited
                // attributes count, and only the first one found is used.
                object[] attributes = UserDbIdType?.GetCustomAttributes(typeof(DataTypeAttribute), true);
                if (attributes != null && attributes.Length > 0)
                {
                    DataTypeAttribute dataTypeAttribute = attributes[0] as DataTypeAttribute;
                    if (dataTypeAttribute != null)
                        title += $" \"{LocalizationManager.Localize(dataTypeAttribute.Text)}\"";
                }
                return title;
            }
        }

        public override bool ShowLastUsedOptions => true;

        public void SetLastUsedData(LastSelectedMenuItem data)
        {
            if (!(data is LastUsedFixtureOptionsItem lastUsedDataFitting))
                return;

            // DbId is copied even when it is zero or negative. The label is filled only when a
            // positive id resolves through the proxy to a DbFixture, as "ShortName (Sort)";
            // otherwise DbStr keeps its prior value.
            lastUsedDataFitting.DbId = DbId;
            if (DbId <= 0)
                return;

            IDataObject doFitting = _databaseProxyComponent.GetDataObject(UserDbIdType, DbId);
            DbFixture fixture = null;
            if (doFitting != null)
            {
                fixture = doFitting.Object as DbFixture;
            }
            if (fixture != null)
                lastUsedDataFitting.DbStr = $"{fixture.ShortName} ({fixture.Sort})";
        }

        public override void SetFromLastUsedData(LastSelectedMenuItem data)
        {
            if (!(data is LastUsedFixtureOptionsItem lastUsedDataFitting))
                return;

            // Only the id is restored; the label is not rebuilt.
            DbId = lastUsedDataFitting.DbId;
        }

        public override void RemoveLastUsed(LastSelectedMenuItem lastUsedCanalOptionsItem)
        {
            // Removal is skipped while no database type is known.
            if (lastUsedCanalOptionsItem is LastUsedFixtureOptionsItem lastUsedFixtureOptionsItem && UserDbIdType is not null)
                LastUsedOptionsService.GetInstanceByType<LastUsedFixtureOptionsItem>(UserDbIdType).RemoveData(lastUsedFixtureOptionsItem);
        }

        public override IEnumerable<LastSelectedMenuItem> LastUsedOptions
        {
            get
            {
                if (UserDbIdType is not null)
                    return LastUsedOptionsService.GetInstanceByType<LastUsedFixtureOptionsItem>(UserDbIdType).LastUsedOptionsItems;
                // No list is offered until SetFromType has recorded a type.
                return null;
            }
        }
    }
}

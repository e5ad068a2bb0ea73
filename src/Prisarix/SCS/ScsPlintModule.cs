/*
 * Represents an expansion module as a reference to a DbScsPlintModule directory entry, chosen by
 * DbId, where -1 means none. The phone profile keeps one as its UsingModule, reads PortNum and
 * NumFromZero from its directory entry to build plint pairs, and lists it in the specification
 * once per plint. The module itself adds no rows below it in the specification, and its text is
 * the directory name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Db.DbObjects;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Data.Forms.Design;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.SCS.Db;
using Prisarix.ObjectLib.SCS.Db.DbPhone;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using PlatformLocalizationDictionary = Prisarix.PlatformLocalizationDictionary;

namespace Prisarix.SCS
{
    /// <summary>
    /// Модуль расширения
    /// </summary>
    [Serializable]
    [DbMapType(typeof(DbScsPlintModule))]
    [SpecTable(Text = ObjectLibScsLocalizationDictionary.ModulesLocalize, Category = ObjectLibScsLocalizationDictionary.ObjectLibNamespaceCategoryTag)]
    [UgoType(2032, Text = ObjectLibScsLocalizationDictionary.PlintModuleDescription, Version = Version)]
    public sealed class ScsPlintModule : RefToDbObject, IDbSpecificationObject, IDbIdProvider
    {
        /// <summary>
        /// Версия класcса
        /// </summary>
        public const int Version = 0;

        /// <summary>
        /// Из спецификации
        /// </summary>
        private bool _isSpec = true;

        /// <summary>
        /// Id cправочника
        /// </summary>
        private int _dbId = -1;

        /// <summary>
        /// Количество в спецификации
        /// </summary>
        private double _specCount = 1;

        [SpecField(Text = PlatformLocalizationDictionary.ObjectType)]
        public DbScsPlintModule Db
        {
            // Yields null when DbRef is not a DbScsPlintModule.
            get { return DbRef as DbScsPlintModule; }
        }

        protected override IDbObject EmptyDbRef()
        {
            // Supplies the placeholder reference for the case where no directory entry is bound;
            // DbIdType reads its runtime type.
            return DbScsPlintModule.EmptyObjRef;
        }

        /// <summary>
        /// Из спецификации
        /// </summary>
        [PropertyOrder(103)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.IsSpec, Category = PlatformLocalizationDictionary.Basic)]
        public bool IsSpec
        {
            get { return _isSpec; }
            set { _isSpec = value; }
        }

        /// <summary>
        /// Справочник
        /// </summary>
        [PropertyOrder(102)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.ObjectType, Category = PlatformLocalizationDictionary.Basic, ReadOnly = true)]
        [PropPageButton(Text = PlatformLocalizationDictionary.ObjectType, Icon = Prisarix.Data.Images.DbEdit, HandlerType = typeof(DbIdEditorButtonHandler))]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<ScsPlintModulesDbIdSelector>))]
        public int DbId
        {
            // -1 means no directory entry is bound. The type converter uses
            // ScsPlintModulesDbIdSelector, and GetDbId hands this value to the base class.
            get { return _dbId; }
            set { _dbId = value; }
        }

        [UsedImplicitly]
        public Type DbIdType
        {
            get { return EmptyDbRef().GetType(); }
        }

        protected override int GetDbId()
        {
            return DbId;
        }

        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            // A new empty list is returned on every call, so the module adds no rows below itself
            // in the specification.
            return new List<IDbSpecificationObject>();
        }

        /// <summary>
        /// Количество в спецификации
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Count)]
        public double SpecCount
        {
            get { return _specCount; }
            set { _specCount = value; }
        }

        public override string ToString()
        {
            // Shows the directory entry's name, read through Db.
            return Db.DbName;
        }
    }
}

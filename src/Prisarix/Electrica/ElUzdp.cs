/*
 * Declares a knife-switch gadget that keeps the behaviour of ElKnifeSwitchBase and only rebinds
 * the record type to DbElUzdp, the empty record, the image and a localized designation code.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Utils;

namespace Prisarix.Electrica
{
    [DbMapType( typeof( DbElUzdp ) )]
    [SpecTable( Text = ElsLocalizationDictionary.UzdpDescTable, Category = ElsLocalizationDictionary.ESN )]
    [SpecTableSb( Text = ElsLocalizationDictionary.UzdpDescTable, Category = ElsLocalizationDictionary.ESN)]
    [UgoType( 3115, Text = ElsLocalizationDictionary.KnifeSwitch, Version = 9 )]
    [Serializable]
    public sealed class ElUzdp : ElKnifeSwitchBase
    {
        public ElUzdp( IAcadNet net ) : base( net )
        {
        }

        /// <summary>
        /// Версия
        /// </summary>
        public const int Version = 9;

        /// <summary>
        /// Hides the base Db with the DbElUzdp view of DbRef; it is null when the reference holds
        /// another record type, and code typed as the base class still reaches the base property.
        /// </summary>
        [SpecField( Text = PlatformLocalizationDictionary.Type)]
        public new DbElUzdp Db => (DbRef as DbElUzdp);

        protected override IDbObject EmptyDbRef()
        {
            return DbElUzdp.EmptyObjRef;
        }

        public override Enum Image => ElectricaImages.KnifeSwitch;
        /// <summary>
        /// The designation comes from the abbreviation dictionary, so it follows the active
        /// localization.
        /// </summary>
        public override string FiderGadgetCode => ElsAbbreviationLocalizationDictionary.UZDP.Localize();
    }
}

/*
 * Defines a serializable set of materials whose only utility type is DbCaeMaterialUtility, with
 * its own dimensions and 3D graphic reference, and registers a ShowTreeControlFilter for it. Each
 * new set gets a localized default name from its constructor. EmptyObjRef is a static slot for
 * this class alone, filled through SetEmptyObject.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.DbDevice.Opening;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Db.Space;
using Prisarix.Common;
using Prisarix.Data;
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.Data.Localization;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;

namespace Prisarix.CAE.Db.DbMaterialSets
{
    [ItemSerializable]
    [DataType(Text = CaeDbLocalizationDictionary.Term_CaeMaterialUtilitySet, Category = CaeDbLocalizationDictionary.Term_Category_Material)]    
    public sealed class DbCaeMaterialUtilitySet : DbUtilitySet, IDbGraphicProvider, IObjectWithDimensions, IDbOpeningElement
    {
        /// <summary>
        /// The name is resolved at construction, so a set created after a language change gets its
        /// default name in the new language.
        /// </summary>
        public DbCaeMaterialUtilitySet()
        {
            Name = LocalizationManagerExtension.GetLocalizedString(CaeDbLocalizationDictionary.Term_Default_MaterialUtilitySetName);
        }

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // Writes a static property, so the most recent call sets the empty object for every
            // DbCaeMaterialUtilitySet.
            EmptyObjRef = emptyObject;
        }

        public static IDbObject EmptyObjRef { get; private set; }

        /// <summary>
        /// A new list is built on every call with DbCaeMaterialUtility as its only entry, so a
        /// caller can change it without affecting later calls.
        /// </summary>
        public override List<Type> GetUtilityTypes()
        {
            return new List<Type> { typeof(DbCaeMaterialUtility) };
        }

        /// <summary>
        /// A fresh one-element list is built on each access, holding Db.Images.NewMaterial.
        /// </summary>
        public override IEnumerable<Enum> Images => new List<Enum> { Db.Images.NewMaterial };

        #region Размеры

        [DataFieldPrimitive(Text = CaeDbLocalizationDictionary.Term_protected_Height, Category = DataBaseLocalizationDictionary.Term_Category_Sizes), PropertyOrder(300)]
        public double Height { get; set; }

        [DataFieldPrimitive(Text = CaeDbLocalizationDictionary.Term_protected_Width, Category = DataBaseLocalizationDictionary.Term_Category_Sizes), PropertyOrder(310)]
        public double Width { get; set; }

        [DataFieldPrimitive(Text = CaeDbLocalizationDictionary.Term_protected_Depth, Category = DataBaseLocalizationDictionary.Term_Category_Sizes), PropertyOrder(320)]
        public double Depth{ get; set; }

        /// <summary>
        /// Unlike DbCaeMaterialUtility, the graphic reference here is filed under the Sizes
        /// category, not General.
        /// </summary>
        [DataFieldParent(Text = DataBaseLocalizationDictionary.Term_View3d, Category = DataBaseLocalizationDictionary.Term_Category_Sizes, HasResetMenuItem = true), PropertyOrder(330)]
        public DbGraphic DbGraphicRef { get; set; }

        public IDbGraphic Db3dView => DbGraphicRef;
        #endregion // Размеры
    }

    [ShowControlFilter]
    public sealed class DbCaeMaterialUtilitySetShowTreeControl : ShowTreeControlFilter
    {
        /// <summary>
        /// Binds the base filter to DbCaeMaterialUtilitySet, the only type this filter is built
        /// for.
        /// </summary>
        public DbCaeMaterialUtilitySetShowTreeControl() : base(typeof(DbCaeMaterialUtilitySet))
        {
        }
    }
}

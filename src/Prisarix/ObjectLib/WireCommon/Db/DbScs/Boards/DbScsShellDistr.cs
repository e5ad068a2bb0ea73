/*
 * Extends the cabinet record with a space made of two items: the cabinet itself, fixed in place,
 * and a unit grid described by a matrix. The unit matrix is one long-lived instance that the unit
 * space item holds and that is persisted through a hidden string property. A prefab reference,
 * when present, overrides the 3D view. The empty-object reference is kept in a static, so all
 * instances share it.
 */
using System.Collections.Generic;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Space;
using Prisarix.CAE.Model.Localization;
using Prisarix.Data;
using Prisarix.Graphic.Interfaces;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards
{
    [DataTypeOldName("Монтажный шкаф")]
    [DataType(Name = "ScsShellDistr",
        Text = WireCommonLocalizationDictionary.МонтажныеШкафы19,
        Category = PlatformLocalizationDictionary.ЭлектрошкафДляУстановкиЭлектротехническогоОборудования,
        Application = new[] { ApplicationTypeEnum.SCS })]
    public sealed class DbScsShellDistr : DbScsShell, IDbSpaceProvider, IPrefabRefProvider
    {
        // Get-only, so the same instance stays shared with the unit space item for the shell's
        // whole life.
        public SpaceItemMatrix3d UnitMatrix { get; } = new SpaceItemMatrix3d();

        public DbScsShellDistr()
        {
            var shell19SpaceItem = new DbShell19SpaceItem(this);
            var shell19UnitSpaceItem = new DbScsShell19UnitSpaceItem(UnitMatrix);
            // Space is built once here, with the cabinet item first and the unit item second, and
            // is never replaced.
            Space = new DbWrapperSpace(this, new List<IDbSpaceItem> {shell19SpaceItem, shell19UnitSpaceItem});
        }

        public IDbSpace Space { get; }

        #region ИДиаграммаИмеющийПрефабы

        [PropertyOrder(180)]
        [DataFieldParent(Text = CaeModelLocalizationDictionary.ShellClassifierAndPartCode,
            Category = PlatformLocalizationDictionary.Свойства, HasResetMenuItem = true)]
        public DbPrefabModelKit DbPrefabRef { get; set; }

        public override IDbGraphic Db3dView
        {
            get
            {
                // When a prefab is set, its 3D view takes precedence; otherwise the shell's own
                // graphic reference is used.
                DbSpace overrideView = DbPrefabRef;
                return overrideView != null ? overrideView.Db3dView : DbGraphicRef;
            }
        }

        #endregion ИДиаграммаИмеющийПрефабы

        [PropertyOrder(210)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Высота_Units_,
            Category = PlatformLocalizationDictionary.Theoher)]
        public int DbCellCount { get; set; }

        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.GeomData,
            Category = PlatformLocalizationDictionary.Theoher,
            Visible = false)]
        public string UnitMatrixStrData
        {
            get => UnitMatrix.ToStringData();
            // Loading rewrites the existing matrix in place instead of assigning a new one, so the
            // unit space item created in the constructor still sees the loaded data.
            set => UnitMatrix.SetFromString(value);
        }

        // Returns a new matrix on every read, so DbShell19SpaceItem keeps whichever instance it
        // read at construction.
        public SpaceItemMatrix3d BoardMatrix => new SpaceItemMatrix3d();

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // Stored in a static property, so every instance shares it and the last call wins.
            EmptyObjRef = emptyObject;
        }

        public static IDbObject EmptyObjRef { get; private set; }
    }
}

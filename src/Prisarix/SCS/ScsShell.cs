/*
 * Models a distribution cabinet (shell) in the SCS model, built on the vertical cable object base.
 * Its catalog id lives in DbId and is edited in the property grid through DbIdPrp. For that
 * editor, ScsShellDbIdPrpSelector supplies the catalog type, taken from the type of EmptyDbRef, so
 * the editor can offer matching entries. Db casts the loaded reference to the shell catalog type.
 * Writing IsSpec pushes the flag down to nested specification objects, and writing Label also sets
 * the title.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Common.Extensions;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards;
using Prisarix.Platform.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.SCS.Db.Localization;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.SCS
{
    [NoteTable(Text = ObjectLibScsLocalizationDictionary.РаспределительныеШкафы)]
    [EvosProductInstance(typeof(SimpleDbProductInstancePublisher))]
    public class ScsShell : ScsVerticalCableObject, IScsShell
    {
        public const int Version = 15;

        /// <summary>
        /// Starts at -1 until an id is assigned.
        /// </summary>
        [Acad.UgoProperty]
        public override int DbId { get; set; } = -1;

        /// <summary>
        /// The container is handed to the base; the other constructor resolves one through the
        /// platform so a shell can be built from the net alone.
        /// </summary>
        public ScsShell([NotNull] IAcadNet net, [NotNull] IContainer container) : base(net, container)
        {
            IsMaster = false;
            IsSlave = false;
        }

        /// <summary>
        /// Delegates to the full constructor with the container obtained from CwPlatform.
        /// </summary>
        public ScsShell([NotNull] IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IContainer>())
        {
        }

        protected override string GetTooltipString()
        {
            // Falls back to the base tooltip when the catalog name is null or empty.
            if (string.IsNullOrEmpty(Db.DbName))
                return base.GetTooltipString();

            return Db.DbName;
        }

        [SpecField(Text = PlatformLocalizationDictionary.DbId)]
        public ObjectLib.WireCommon.Db.DbScs.Boards.DbScsShell Db
        {
            // The as cast yields null whenever DbRef is not a DbScsShell, so callers get no
            // exception from the property itself.
            get { return DbRef as ObjectLib.WireCommon.Db.DbScs.Boards.DbScsShell; }
        }

        [PropPageButton(Text = PlatformLocalizationDictionary.DbId, HandlerType = typeof(DbIdEditorButtonHandler), Icon = Prisarix.Data.Images.DbEdit)]
        [Property(Text = PlatformLocalizationDictionary.DbId, ReadOnly = false, HasResetMenuItem = true, Category = PlatformLocalizationDictionary.General)]
        [PropertyOrder(102)]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(DbIdConverterWithSelector<ScsShellDbIdPrpSelector>))]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
        public virtual int DbIdPrp
        {
            get { return DbId; }
            set
            {
                // Unlike the organizer panel, setting the id here does not reload the object.
                DbId = value;
            }
        }

        public Type DbIdPrpType
        {
            // Built from the type of the empty reference, so the selector reports the catalog type
            // the id editor should list.
            get { return EmptyDbRef().GetType(); }
        }

        protected override int GetDbId()
        {
            // Returns the stored id as is, which is -1 until one is assigned.
            return DbId;
        }

        /// <summary>
        /// Defaults to true, so a new shell counts in the specification until cleared.
        /// </summary>
        private bool _IsSpec = true;
        [PropertyOrder(103)]
        [Acad.UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.УчитыватьВСпецификации, Category = PlatformLocalizationDictionary.General)]
        public override bool IsSpec
        {
            get { return _IsSpec; }
            // Passes the flag to every nested specification object recursively, so the subsystems
            // follow the shell.
            set
            {
                _IsSpec = value;

                //Для спецификации: Выбирает подсистемы.
                foreach (var systemObject in GetChildrenRecursively<IDbSpecificationObject>())
                {
                 
                    // Every nested object found receives the same value; with no such children
                    // only the field changes.
                    systemObject.IsSpec = value;
                }
            }
        }   
        
        /// <summary>
        ///     Индекс.
        /// </summary>
        [PropertyOrder(120)]
        [Acad.UgoProperty]
        [Property(Text = ObjectLibScsLocalizationDictionary.НомерШкафа, Category = PlatformLocalizationDictionary.General)]
        public int ShellIndex { get; set; }

        /// <summary>
        ///     Многобуквенный код.
        /// </summary>
        public virtual string MultiLetterCode {
            // Returns an empty string and ignores writes unless overridden.
            get { return string.Empty; }
            set {}
        }

        /// <summary>
        /// Like MultiLetterCode, reads as empty and drops writes unless a subclass overrides it.
        /// </summary>
        public virtual string ShellNumber
        {
            get { return string.Empty; }
            set {}
        }

        /// <summary>
        /// The initializer bypasses the Label setter, so TitleName is not set from this default
        /// "-".
        /// </summary>
        private string _Label = "-";
        [PropertyOrder(100)]
        [Acad.UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.Размещение, Category = PlatformLocalizationDictionary.General)]
        [SpecField(Text = PlatformLocalizationDictionary.Размещение)]
        public override string Label
        {
            get { return _Label; }
            // The place label also becomes the title.
            set
            {
                _Label = value;
                TitleName = value;
            }
        }

        public override bool IsDoMarking
        {
            // Always reports no marking and ignores writes.
            get { return false; }
            set { }
        }

    }


    /// <summary>
    /// Feeds the type converter of DbIdPrp with the shell's catalog type; a null shell throws in
    /// the constructor.
    /// </summary>
    public class ScsShellDbIdPrpSelector : IObjectTypeSelector
    {
        private readonly ScsShell _shell;

        public ScsShellDbIdPrpSelector(ScsShell shell)
        {
            Guard.ThrowIf.Argument.IsNull(shell, "shell");
            _shell = shell;
        }

        public Type SelectType()
        {
            // Reads DbIdPrpType on each call, so the result follows the shell's current empty
            // reference type rather than a cached value.
            return _shell.DbIdPrpType;
        }
    }
}

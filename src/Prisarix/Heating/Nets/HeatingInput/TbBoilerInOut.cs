/*
 * Base for heating-network input and output objects that belong to a boiler node. The owning node
 * must be a HeatingBoiler, and the name, building index and title are all read through it. The
 * title is rebuilt on each read from a template that derived classes supply. Symbol data is taken
 * first from the global symbol list by type id and then from the main object itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using hostObjects = Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.WS;

namespace Prisarix.Heating.Nets.HeatingInput
{
    /// <summary>
    /// Базовый класс для объеком ввода / вывода сети отопления
    /// </summary>
    public class TbBoilerInOut : TbVerticalPipeConsumer, IBuildingModelObjectProvider, INameProvider
    {
        /// <summary>
        /// Resolved once in the constructor and used only by GetUgoData to read the global symbol
        /// list.
        /// </summary>
        private readonly IWoUgoManager _woUgoManager;
        public const int Version = 5;

        /// <exclude />
        public TbBoilerInOut(IAcadNet net) : base(net)
        {
            _woUgoManager = CwPlatform.ResolveNotNull<IWoUgoManager>();
        }

        /// <exclude />
        [PropertyOrder(90), Property(Text = PlatformLocalizationDictionary.Name, Category = PlatformLocalizationDictionary.CategoryCommon, ReadOnly = true)]
        public string Name => Boiler.Label;

        /// <inheritdoc/>
        public virtual List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            return new List<IBuildingModelObject>();
        }

        /// <exclude />
        protected HeatingBoiler Boiler
        {
            get
            {
                // Throws when the owner is missing or is not a HeatingBoiler, which also makes
                // Name and BuildingIndex throw.
                var boiler = MainAcadNodeOwner as HeatingBoiler;
                Guard.ThrowIf.Variable.IsNull(boiler, "boiler");
                return boiler;
            }
        }

        /// <exclude />
        public override bool IsDbIdProvider => false;

        /// <exclude />
        public int BuildingIndex => Boiler.BuildingIndex;

        /// <exclude />
        [NoteField(Text = CadToolwareLocalizationDictionary.Title)]
        public override string TitleName
        {
            // Ignores any stored title and formats the template with the owner's title, or an
            // empty string when there is no owner, followed by the height as text.
            get => string.Format(TitleTemplateString, MainAcadNodeOwner?.TitleName ?? string.Empty, DoubleParser.ToString(Height, null));
            // The assigned value is stored in the base class, but the getter above never reads it
            // back.
            set => base.TitleName = value;
        }

        /// <exclude />
        protected virtual string TitleTemplateString => null;

        /// <exclude />
        protected WoUgoData? GetUgoData(int typeId, IAcadNode mainObject)
        {
            // A null main object throws before any lookup is attempted.
            Guard.ThrowIf.Argument.IsNull(mainObject, "mainObject");

            _woUgoManager.GetUgoList(out var ugoList);
            // The cast to a nullable type lets FirstOrDefault return null when nothing matches,
            // rather than a default struct. A null list also gives null here.
            WoUgoData? ugo = ugoList?.Where(item => item.UgoElemTypeId == typeId).Cast<WoUgoData?>().FirstOrDefault();
            if (ugo.HasValue)
            {
                return ugo;
            }

            // When the global list has no match, the main object's own symbol data is used, and
            // failure to get it returns null.
            if (mainObject.GetUgoData(out WoUgoData ugoData) != hostObjects.ErrCode.hostRet_Ok)
            {
                return null;
            }

            return ugoData;
        }
    }
}

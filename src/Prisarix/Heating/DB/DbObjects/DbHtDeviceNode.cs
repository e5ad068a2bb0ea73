using Prisarix.Data;
using Prisarix.Heating.DB.Localization;
using Prisarix.Heating.DbObjects;
using Prisarix.PipingDB.Valves;
using Prisarix.WS.DbObjects;
using Prisarix.Studio.Reflection;

namespace Prisarix.Heating.DB.DbObjects
{
    /// <summary>
    /// A heating device node of the catalogue: a heating device (a radiator or a register) with its mounting
    /// as a project uses it again and again. The node keeps the device's catalogue items and settings under
    /// the names of the device's properties marked for the node, and holds its stubs (<see cref="DbChoke"/>),
    /// its bypass (<see cref="DbBypass"/>) and their fittings as children. Its category is the name of the
    /// device's filling configuration.
    /// </summary>
    [ItemSerializable]
    [DataType(Name = "HtDeviceNode", Text = HtDbLocalizationDictionary.HotDeviceKit)]
    public sealed class DbHtDeviceNode : DbKit
    {
        private string _category = string.Empty;

        /// <summary>The node's name in the catalogue.</summary>
        [DataFieldPrimitive(Name = "DbName", Text = HtDbLocalizationDictionary.Название, Main = true)]
        public override string DbName { get; set; } = string.Empty;

        /// <summary>The short name the project marks the devices of the node with ("A", "B" ...).</summary>
        [DataFieldPrimitive(Name = "ProjectName", Text = HtDbLocalizationDictionary.ИмяПроекта)]
        public string ProjectName { get; set; } = string.Empty;

        /// <summary>The name of the filling configuration of the device.</summary>
        [DataFieldPrimitive(Name = "Category", Visible = false)]
        public override string Category
        {
            get => _category;
            set => _category = value ?? string.Empty;
        }

        /// <summary>The text shown for the node: its name.</summary>
        public override string Text
        {
            get => DbName;
            set => DbName = value ?? string.Empty;
        }

        /// <summary>The catalogue heating device of a radiator.</summary>
        [DataFieldParent(Name = "DbRadiator", Text = HtDbLocalizationDictionary.Радиатор)]
        public DbRadiator DbRadiator { get; set; }

        /// <summary>The number of sections of a sectional radiator.</summary>
        [DataFieldPrimitive(Name = "SectionCount", Text = HtDbLocalizationDictionary.ЧислоСекций)]
        public int SectionCount { get; set; }

        /// <summary>The catalogue pipe of the device's stubs.</summary>
        [DataFieldParent(Name = "DbPipe")]
        public DbPipe DbPipe { get; set; }

        /// <summary>The catalogue pipe of the bypass.</summary>
        [DataFieldParent(Name = "BypassDbPipe")]
        public DbPipe BypassDbPipe { get; set; }

        /// <summary>The catalogue air vent (Mayevsky tap) of a radiator.</summary>
        [DataFieldParent(Name = "DbMaevskiTap")]
        public DbTap DbMaevskiTap { get; set; }

        /// <summary>The side the air vent stands on.</summary>
        [DataFieldPrimitive(Name = "MaevskiTapSide", Visible = false)]
        public MaevskiTapSide MaevskiTapSidePrp { get; set; }

        /// <summary>Whether the air vent goes into the specification.</summary>
        [DataFieldPrimitive(Name = "MaevskiIsSpec", Visible = false)]
        public bool MaevskiIsSpec { get; set; } = true;

        /// <summary>The length of the device's stubs, mm.</summary>
        [DataFieldPrimitive(Name = "ChokeLength", Text = HtDbLocalizationDictionary.Поле_ДлинаШтуцера)]
        public double ChokeLength { get; set; }

        /// <summary>The number of pipes of a register.</summary>
        [DataFieldPrimitive(Name = "PipesCount")]
        public int PipesCount { get; set; }

        /// <summary>The length of a register's pipes, mm.</summary>
        [DataFieldPrimitive(Name = "PrimaryPipeLength", Text = HtDbLocalizationDictionary.Длина)]
        public double PrimaryPipeLength { get; set; }
    }
}

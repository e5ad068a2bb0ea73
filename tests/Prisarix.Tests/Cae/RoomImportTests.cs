using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.CAE.RoomsAndFloors.IfcRoomImport.View;
using Prisarix.CAE.RoomsAndFloors.RevitRoomImport.View;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Data;
using Prisarix.CAE.RoomsAndFloors.Ui;
using Prisarix.Geometry.Objects;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The room import (from an exchange model of Revit, IFC or the models repository, BuildingImporter): the model's
    /// levels become the storeys of its building with their rooms, and the import window's view model (as the importers'
    /// user filters build it) offers only the storeys that have rooms, keeps the storey asked for or else the first, starts
    /// with every room checked, imports the checked ones and takes the tallest of them as the storey's working height.
    /// </summary>
    public sealed class RoomImportTests
    {
        [Fact]
        public void The_window_offers_the_storeys_with_rooms_and_imports_the_checked_rooms()
        {
            var model = new Model(new Building("2", "Корпус А", new List<Level>
            {
                Level("L1", "Этаж 1", 0, Room("1", "Холл", 3200)),
                Level("L2", "Этаж 2", 3300, Room("10", "Офис", 2900), Room("2", "Склад", 3100)),
                Level("L3", "Кровля", 6600),
            }), new Dictionary<int, CAE.RoomsAndFloors.RoomImportCommon.Data.Graphic>());

            var buildings = new BuildingFromModelFactory(model).GetBuildings();
            var building = Assert.Single(buildings);
            Assert.Equal(2, building.Number);
            Assert.Equal(new[] { "L1", "L2", "L3" }, building.Floors.Select(floor => floor.Id));

            var window = new RoomImportViewModel(buildings, "Корпус А : Этаж 2", "Импорт");
            Assert.Equal(new[] { "Корпус А : Этаж 1", "Корпус А : Этаж 2" }, window.FloorNames);
            var storey = window.SelectedStorey;
            Assert.Equal("Корпус А : Этаж 2", storey.Text);
            Assert.Equal(new[] { "10 Офис", "2 Склад" }, storey.Children.Select(room => room.Text));
            Assert.Equal(3100, storey.WorkHeight);

            storey.Children.Last().IsChecked = false;
            Assert.Equal(new[] { "10" }, storey.SelectedRooms.Select(room => room.Name));
            Assert.Equal(2900, storey.WorkHeight);
            storey.IsChecked = true;
            Assert.Equal(2, storey.SelectedRooms.Count);

            var changed = new List<string>();
            window.PropertyChanged += (_, e) => changed.Add(e.PropertyName);
            window.SelectedFloorName = "Корпус А : Кровля";
            Assert.Null(window.CurrentStorey);
            Assert.Contains(nameof(RoomImportViewModel.CurrentStorey), changed);
            window.SelectedFloorName = "Корпус А : Этаж 2";
            Assert.Same(storey, window.CurrentStorey);

            Assert.Equal("Корпус А : Этаж 1", new RoomImportViewModel(buildings, "Корпус Б : Этаж 9", "Импорт").SelectedFloorName);
        }

        [Fact]
        public void The_revit_and_ifc_import_windows_show_no_storey_for_a_model_without_floors()
        {
            var buildings = new BuildingFromModelFactory(new Model(new Building("1", "Корпус А", new List<Level>()),
                new Dictionary<int, CAE.RoomsAndFloors.RoomImportCommon.Data.Graphic>())).GetBuildings();

            Assert.Null(new RevitRoomImportViewModel(buildings, "Корпус А : Этаж 1", "Импорт").CurrentStorey);
            Assert.Null(new IfcRoomImportViewModel(buildings, "Корпус А : Этаж 1", "Импорт").CurrentStorey);
        }

        private static Level Level(string id, string name, double elevation, params SpatialElement[] rooms) =>
            new Level(id, name, new List<GraphicElement>(), rooms.ToList(), elevation);

        private static SpatialElement Room(string number, string name, double height) => new SpatialElement(number, number, name,
            new[] { new Point3D(0, 0, 0), new Point3D(4000, 0, 0), new Point3D(4000, 3000, 0) }, height);
    }
}

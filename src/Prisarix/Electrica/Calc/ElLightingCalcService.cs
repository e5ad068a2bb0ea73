/*
 * RoomWrp reads a room's number, description, floor, area and building index from a RoomContour
 * once, when it is constructed. Its ColumnInfo attributes give each value a column name, header
 * text, a position from 1 to 5 and a read-only flag for tabular display.
 */
#region

using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Reflection;

#endregion

namespace Prisarix.Electrica.Calc
{
	public sealed class ElLightingCalcService
	{
		#region Classes and Structs

		public sealed class RoomWrp
		{
			/// <summary>
			/// The room's values are read only here, so the wrapper holds a snapshot and does not
			/// follow later changes to the RoomContour.
			/// </summary>
			public RoomWrp( RoomContour room )
			{
				RoomNumber = room.CircleText;
				RoomName = room.RoomDescriptionEx;
				RoomFloor = room.RoomFloor;
				RoomArea = room.RoomArea;
				BuildingIndex = room.BuildingIndex;
			}

			[ColumnInfo( Name = "RoomNumber", Text = "№", ColumnNumber = 1, ReadOnly = true )]
			public string RoomNumber { get; set; }

			[ColumnInfo( Name = "RoomName", Text = PlatformLocalizationDictionary.Название, ColumnNumber = 2, ReadOnly = true )]
			public string RoomName { get; set; }

			[ColumnInfo( Name = "RoomArea", Text = CAE.Localization.CaeProjectLocalizationDictionary.Площадь, ColumnNumber = 3, ReadOnly = true )]
			public double RoomArea { get; set; }

			[ColumnInfo( Name = "RoomFloor", Text = PlatformLocalizationDictionary.Этаж, ColumnNumber = 4, ReadOnly = true )]
			public int RoomFloor { get; set; }

			[ColumnInfo( Name = "BuildingIndex", Text = CAE.Localization.CaeProjectLocalizationDictionary.ИндексЗданияВРезультатахРасчёта, ColumnNumber = 5, ReadOnly = true )]
			public int BuildingIndex { get; set; }
		}

		#endregion
	}
}

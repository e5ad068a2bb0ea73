using System.Collections.Generic;
using System.Linq;

namespace Prisarix.SCS
{
	using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;

	/// <summary>
	///  Класс для привязки лотков на одном уровне.
	/// </summary>
	public sealed partial class GcAutoLinker
	{
		/// <summary>
		///  Класс с параметрами уровня на конце верт.лотка для привязки всех веток.
		/// </summary>
		internal sealed class LevelGutterData
		{
			/// <summary>
			///  Высота уровня.
			/// </summary>
			private double LevelH { get; set; }

			/// <summary>
			///  Добавить плечо в этот уровень.
			/// </summary>
			/// <param name="gutter">Лоток.</param>
			/// <param name="arm">Параметры плеча.</param>
			public void AddArm(DbGcSystemGutter gutter, FittingData.FittingArmData arm)
			{
				var branch = Branches.FirstOrDefault(b => b.Arm.Canal == arm.Canal);
				if (branch != null)
				{
					branch.Gutters.Add(gutter);
				}
				else
				{
					var newBranch = new GutterBranch();
					newBranch.Gutters.Add(gutter);
					newBranch.Arm = arm;
					Branches.Add(newBranch);
				}
			}

			/// <summary>
			///  Найти уровень, привязанный к этой ветке по высоте.
			/// </summary>
			/// <param name="levels">Список уровней.</param>
			/// <param name="levelH">Текущая высота.</param>
			/// <returns>Уровень.</returns>
			public static LevelGutterData GetLevel(List<LevelGutterData> levels, double levelH)
			{
				foreach (var level in levels)
				{
					// Absolute height difference; a gutter joins the first existing level within
					// 30 mm, otherwise a new level starts at its height. Example: levels at 100
					// and 125 both fall within 30 of 110, so 110 goes to 100, the first in the
					// list.
					var d = level.LevelH - levelH;
					if (d < 0)
					{
						d *= -1;
					}

					if (d < 30)
					{
						// 30 миллиметров для привязки лоткхв высотой до 30
						return level;
					}
				}

				var newLevel = new LevelGutterData { LevelH = levelH };
				levels.Add(newLevel);
				return newLevel;
			}

			/// <summary>
			///  Ветки этого уровня.
			/// </summary>
			public List<GutterBranch> Branches { get; } = new List<GutterBranch>();
		}
	}
}

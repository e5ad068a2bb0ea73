namespace Prisarix.ObjectLib.WireCommon.BuildingModel.Environment;

/// <summary>
/// Visual work categories for lighting. Look_Nan = 0 means not set, and the ordinals are the stored
/// values, so only append.
/// </summary>
public enum EnvLightLookCategoryEnum
{
   // ЕСН§и/Нан§/ГОСТ
   Look_Nan = 0, //"не установлено",
   Look_Ia, //"Особо высокая",
   Look_Ib, //"Особо высокая",
   Look_Ic, //"Особо высокая",
   Look_Id, //"Особо высокая",
   Look_IIa, //"Высокая",
   Look_IIb, //"Высокая",
   Look_IIc, //"Высокая",
   Look_IId, //"Высокая",
   Look_IIIa, //"Высокая",
   Look_IIIb, //"Высокая",
   Look_IIIc, //"Высокая",
   Look_IIId, //"Высокая",
   Look_IVa, //"Повышенная",
   Look_IVb, //"Повышенная",
   Look_IVc, //"Повышенная",
   Look_IVd, //"Повышенная",
   Look_Va, //"Обыкновенная",
   Look_Vb, //"Обыкновенная",
   Look_Vc, //"Обыкновенная",
   Look_Vd, //"Обыкновенная",
   Look_VI, //"Пониженная",
   Look_VII, //"Пониженная",
   Look_VIIIa, //"Низкая",
   Look_VIIIb, //"Низкая",
   Look_VIIIc, //"Низкая",
   Look_VIIId, //"Низкая",
   Look_IX, //"Низкая",
   Look_X, //"Повышенная 1",
   Look_XI, //"Повышенная 2",
   Look_XII, //"Высокая 1",
   Look_XIII, //"Высокая 2",
   Look_XIV, //"Высокая 3",
   Look_A1, //"A 1",
   Look_A2, //"A 2",
   Look_B1, //"B 1",
   Look_B2, //"B 2",
   /// <summary>
   /// From here on the labels include the stated luminance in cd/m².
   /// </summary>
   Look_VB1, //"B1 (69 кд/м²)",
   Look_VB2, //"B2 (110 кд/м²)",
   Look_G, //"Г (10 кд/м²)",
   Look_D, //"Д (19 кд/м²)",
   Look_E, //"Е (37 кд/м²)",
   Look_GE1, //"Г-Е1 (109 кд/м²)",
   Look_GE2, //"Г-Е2 (301 кд/м²)",
   Look_Z1, //"Ж1",
   Look_Z2, //"Ж2",

   // Members the callers name beyond the ones above.
   NOT = 46
}

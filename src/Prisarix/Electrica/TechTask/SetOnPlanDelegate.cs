namespace Prisarix.Electrica.TechTask
{
    /// <summary>
    /// Размещает на плане оборудование, выбранное в форме технического задания.
    /// </summary>
    /// <param name="technicalEquip">Оборудование для размещения</param>
    public delegate void SetOnPlanDelegate(TechnicalEquip technicalEquip);
}

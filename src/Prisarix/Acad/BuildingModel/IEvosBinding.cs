namespace Prisarix.Acad.BuildingModel
{
    /// <summary>Привязка к полям объектов в интегрированной системе Эвос</summary>
    public interface IEvosBinding
    {
      /// <summary>
      /// Наименование этажа (соответствующего данному контуру этажа) в Эвос
      /// </summary>
        string EvosFloorName { get; set; }

      /// <summary>
      /// Идентификатор уровня в Эвос
      /// </summary>
        string EvosLevelId { get; set; }
    }
}

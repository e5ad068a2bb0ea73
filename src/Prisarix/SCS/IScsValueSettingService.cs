namespace Prisarix.SCS
{

    /// <summary>
    /// Design settings shared by the cabling tools. Units differ by property: the note offset is in
    /// millimetres, while tray fill and length reserves are in percent.
    /// </summary>
    public interface IScsValueSettingService
    {
        void SetDefault();
        /// <summary>
        /// Each Id has a matching Name below (PanelId with PanelName, SecondPanelId with
        /// SecondViewName). Nothing in this contract keeps a pair in step, so set both together.
        /// </summary>
        int PanelId { get; set; }
        int PhoneId { get; set; }
        int CommutationId { get; set; }
        int SecondPanelId { get; set; }


        string PanelName { get; set; }
        string PhoneName { get; set; }
        string CommutationName { get; set; }
        string SecondViewName { get; set; }

        /// <summary>
        ///     Расстояние выноски от рабочего места, мм.
        /// </summary>
        double WpNoteShift { get; set; }
        /// <summary>
        ///     Добавка к длине по оценочному методу в % (должна учитывать запас 
        ///     на трассу от общей длины горизонтального кабеля).
        /// </summary>
        double ReserveForEstMethod { get; set; }
        /// <summary>
        ///     Задается пользователем настройка - автоматически высчитывать количество ПК в соединениях.
        /// </summary>
        bool DoPatchCordAutoCollecting { get; set; }
        /// <summary>
        ///     Максимальный процент заполнения лотка кабелем.
        /// </summary>
        double MaxCanalFill { get; set; }
        /// <summary>
        ///     Минимальная длина горизонтального кабеля.
        /// </summary>
        double MinHorizontalLength { get; set; }
        /// <summary>
        /// No unit is stated here. The matching settings captions give horizontal cable lengths in
        /// metres, not millimetres.
        /// </summary>
        double MaxCuprumLength { get; set; }
        /// <summary>
        ///     Добавочная длина горизонтального кабеля (порт).
        /// </summary>
        double AddLengthPort { get; set; }
        /// <summary>
        ///     Добавочная длина горизонтального кабеля (панель).
        /// </summary>
        double AddLengthPan { get; set; }
        /// <summary>
        ///     Запасная длина кабеля, %.
        ///     Компенсирует сложность маршрута, на котором трасса может вдоль отрезка одной оси проходить несколько раз.
        ///     Рекомендуемое значение 20.
        /// </summary>
        double LengthSafeCoef { get; set; }
        /// <summary>
        ///     Добавочная длина магистрального кабеля.
        /// </summary>
        double AddLengthPtoP { get; set; }
        Prisarix.ObjectLib.WireCommon.PathEstimation.TraceRoutingMethodEnum TraceRoutingMethod { get; set; }
        /// <summary>
        ///     Алгоритм нумерации РМ.
        /// </summary>
        Prisarix.ObjectLib.SCS.Enums.NumWpAlgorithms NumWpAlgorithm { get; set; }
        AttachToPanelType AttachMethod { get; set; }
        /// <summary>
        ///     Распределить по этажам на кросс.
        /// </summary>
        bool DistributeByLevel { get; set; }
        /// <summary>
        /// Fill limits for gutters and tubes, alongside MaxCanalFill for trays. Treat them in the
        /// same unit as MaxCanalFill.
        /// </summary>
        double MaxGutterFill { get; set; }
        double MaxTubeFill { get; set; }
        /// <summary>
        ///     Средняя площадь РМ, м.кв.
        /// </summary>
        double SquarePerWp { get; set; }
        /// <summary>
        ///     Авторотация РМ (при установке).
        /// </summary>
        bool IsAutoRotateWp { get; set; }
        CableMeasureUnit InfoMeasureUnit { get; set; }
        CanalMeasureUnit CableCanalMeasureUnit { get; set; }
        CanalMeasureUnit GutterMeasureUnit { get; set; }
        ScsGroupPanelOrder PanelOrder { get; set; }
        /// <summary>
        /// Each Has flag goes with the Order property that follows it. PanelOrder has no such flag.
        /// </summary>
        bool HasPhoneCross { get; set; }
        ScsGroupPanelOrder PhoneOrder { get; set; }
        bool HasCommutation { get; set; }
        /// <summary>
        /// The first letter of this name is the Cyrillic С, so code must use that same character; a
        /// Latin C will not match it.
        /// </summary>
        ScsGroupPanelOrder СommutationOrder { get; set; }
        bool HasSecondView { get; set; }
        ScsGroupPanelOrder SecondViewOrder { get; set; }
        double OpeningSizeLimitOfAbbreviatedMarking { get; set; }
        double AutoRotateMaxWallDistanceMm { get; set; }
        /// <summary>
        ///     Метка горизонтального кросса.
        /// </summary>
        string HorizontalCrossMrk { get; set; }
        /// <summary>
        ///     Метка промежуточного кросса.
        /// </summary>
        string IntermediateCrossMrk { get; set; }
        /// <summary>
        ///     Метка магистрального кросса.
        /// </summary>
        string MainCrossMrk { get; set; }
        /// <summary>
        ///     Метка телефонного кросса.
        /// </summary>
        string PhoneCrossMrk { get; set; }
        /// <summary>
        ///     Метка кросса второго вида.
        /// </summary>
        string SecondViewCrossMrk { get; set; }
        Acad.Interop.Enum.NoteLayerRule DefaultNoteLayerRule { get; set; }
        string CollaborationServerAddress { get; set; }
        string CollaborationServerProject { get; set; }
    }

}

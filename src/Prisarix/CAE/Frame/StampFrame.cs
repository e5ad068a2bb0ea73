namespace Prisarix.CAE.Frame
{
    using Acad;
    using Acad.Frame;
    using Acad.Objects;
    using Studio.Forms;
    using Localization = Acad.Localization;

    /// <summary>
    /// Registered as type 112; Version must be bumped whenever the stored layout of this stamp
    /// changes.
    /// </summary>
    [UgoType(112, Text = Localization.CadToolwareLocalizationDictionary.ШтампЧертежа, Version = StampFrame.Version)]
    [PropertyGridMenuProvider(typeof(StampFrameMenu))]
    sealed class StampFrame : AcadBlockObject, ISchemaObject
    {
        /// <summary>
        /// Schema version of the stamp, used by the type registration above.
        /// </summary>
        public const int Version = 3;

        /// <summary>
        /// Initializes a new instance of the <see cref="StampFrame" /> class.
        /// </summary>
        /// <param name="net">Основа.</param>
        public StampFrame(IAcadNet net) : base(net)
        {
        }

        /// <summary>
        /// Настройки рамки
        /// </summary>
        [UgoProperty]
        public FrameSettings Settings { get; set; }
    }
}

/*
 * Builds a serializable schema column whose whole layout is set in its constructor, which fills
 * the inherited Levels and TextWidgets collections. Ten levels are appended. First come seven
 * generic SchemaColumnLevel objects built from short name strings, then the fider, box and
 * consumer levels of their own types. Text widgets are then appended group by group, each keyed by
 * one of the string constants declared at the end of the class. The class declares no other
 * method, and the constants are the vocabulary other code can use to refer to those keys.
 */
#nullable disable
using Prisarix.Studio.Reflection;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Carries ItemSerializable from Prisarix.Studio.Reflection. Because the class is sealed, no
    /// subclass constructor can add to or reorder the layout built below.
    /// </summary>
    [ItemSerializable]
    public sealed class SchemaD1Column : SchemaColumn
    {
        /// <summary>
        /// Takes no arguments, so every instance goes through the same sequence of Add calls.
        /// Levels are added first, then text widgets. Any per-instance variation has to be applied
        /// to the collections after construction.
        /// </summary>
        public SchemaD1Column()
        {
            // The three specialised levels are created up front so their get-only properties are
            // assigned. They are not appended to Levels until after the seven generic levels,
            // which puts them at the end of the Add sequence.
            FiderLevel = new SchemaFiderLevel();
            BoxLevel = new SchemaBoxLevel();
            ConsumerLevel = new SchemaConsumerLevel();

            // Each generic level receives the same short string as its constructor argument and as
            // WidgetName. The object initializer runs after the constructor, so the WidgetName set
            // here replaces any value the constructor assigned. Editing one of the two strings
            // without the other makes them differ.
            TaLevel = new SchemaColumnLevel("TA") { WidgetName = "TA" };
            Levels.Add(TaLevel);

            // TAN is added directly after TA. The property keeps this instance reachable by name.
            TaNLevel = new SchemaColumnLevel("TAN") { WidgetName = "TAN" };
            Levels.Add(TaNLevel);

            // PA, PV, PI, PK and PN follow in that order, each built the same way as TA.
            PaLevel = new SchemaColumnLevel("PA") { WidgetName = "PA" };
            Levels.Add(PaLevel);

            PvLevel = new SchemaColumnLevel("PV") { WidgetName = "PV" };
            Levels.Add(PvLevel);

            PiLevel = new SchemaColumnLevel("PI") { WidgetName = "PI" };
            Levels.Add(PiLevel);

            PkLevel = new SchemaColumnLevel("PK") { WidgetName = "PK" };
            Levels.Add(PkLevel);

            PnLevel = new SchemaColumnLevel("PN") { WidgetName = "PN" };
            Levels.Add(PnLevel);

            // Appended last in the order fider, box, consumer. This differs from the order they
            // were created at the top of the constructor, and the Add order is the one Levels
            // receives.
            Levels.Add(FiderLevel);
            Levels.Add(BoxLevel);
            Levels.Add(ConsumerLevel);

            // Text widgets start here. Each is built from a key constant and an empty string, so
            // the key is the only argument that differs between widgets. The Add order follows the
            // groups below, not the declaration order of the constants, and the two differ inside
            // several groups. For example, Fider_Uzo is added sixth but declared near the end of
            // the fider constants.
            TextWidgets.Add(new SchemaTextWidget(Fider_Model, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Series, string.Empty));
            // The key passed here is the value of Fider_Nku, which is "Fider_Model_NKU", not the
            // constant's name. Code that matches widgets by text must use that value.
            TextWidgets.Add(new SchemaTextWidget(Fider_Nku, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_In, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_It, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Uzo, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_KTrip, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_ITrip, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_TTrip, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_TypTrip, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_ILimit, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Ip, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Ia, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Ib, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Ic, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Icm, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Id, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Istart, string.Empty));
            // The Ikz keys are added as min/max pairs for suffixes 1, 2 and 3, each min directly
            // before its max.
            TextWidgets.Add(new SchemaTextWidget(Fider_Ikz_min1, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Ikz_max1, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Ikz_min2, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Ikz_max2, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Ikz_min3, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Ikz_max3, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Pole, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Phase_ABC, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Phase_L, string.Empty));
            // Fider_Pinst is added before Fider_Pcalc, the reverse of their declaration order.
            TextWidgets.Add(new SchemaTextWidget(Fider_Pinst, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Pcalc, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Cosf, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Group_Number, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Group_Label, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Delta_U, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Full_Delta_U, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Block_Type, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Block_Number, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Board_Type, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Board_Number, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Board_TagNumber, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Supply, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Ikzshok, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_UserDescription, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Scalc, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Qcalc, string.Empty));
            // The _norm keys close the fider group. They are added as Pinst, Pcalc, Istart, Ip,
            // Ic, Ib, Ia, Cosf, which is not the order they are declared in.
            TextWidgets.Add(new SchemaTextWidget(Fider_Pinst_norm, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Pcalc_norm, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Istart_norm, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Ip_norm, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Ic_norm, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Ib_norm, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Ia_norm, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Fider_Cosf_norm, string.Empty));

            // TA group of seven keys. It starts with TA_Grado, even though TA_Grado is declared
            // last among the TA constants.
            TextWidgets.Add(new SchemaTextWidget(TA_Grado, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(TA_In1, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(TA_In2, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(TA_Model, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(TA_Series, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(TA_Phase, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(TA_Un, string.Empty));

            // PA group of six keys. It has PA_Imax where the PI, PK and PN groups have an In2 key.
            TextWidgets.Add(new SchemaTextWidget(PA_Grado, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PA_In, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PA_Imax, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PA_Model, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PA_Series, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PA_Un, string.Empty));

            // PV group of five keys, with a Phase key and no In key.
            TextWidgets.Add(new SchemaTextWidget(PV_Model, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PV_Series, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PV_Grado, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PV_Un, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PV_Phase, string.Empty));

            // PI, PK and PN each add the same six suffixes in the same order: Grado, In, In2,
            // Model, Series, Un.
            TextWidgets.Add(new SchemaTextWidget(PI_Grado, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PI_In, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PI_In2, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PI_Model, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PI_Series, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PI_Un, string.Empty));

            TextWidgets.Add(new SchemaTextWidget(PK_Grado, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PK_In, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PK_In2, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PK_Model, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PK_Series, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PK_Un, string.Empty));
            
            TextWidgets.Add(new SchemaTextWidget(PN_Grado, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PN_In, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PN_In2, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PN_Model, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PN_Series, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(PN_Un, string.Empty));

            // Cabinet group of eight keys. Cabinet_Nku resolves to "Cabinet_Model_NKU", following
            // the same pattern as Fider_Nku.
            TextWidgets.Add(new SchemaTextWidget(Cabinet_In, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Cabinet_Model, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Cabinet_Name, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Cabinet_Nku, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Cabinet_Series, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Cabinet_TagNumber, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Cabinet_Ip, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Cabinet_Fider_Model, string.Empty));

            // Consumer group of nineteen keys, the largest after the fider group. They are added
            // in the order they are declared.
            TextWidgets.Add(new SchemaTextWidget(Consumer_TagNumber, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Consumer_Model, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Consumer_Series, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Consumer_Name, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Consumer_Input, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Consumer_Pinst, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Consumer_Iinst, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Consumer_Istart, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Consumer_CosInst, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Consumer_Count, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Consumer_Count_Model, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Consumer_Lt_Count, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Consumer_Soc_Count, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Consumer_TB_Count, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Consumer_RoomIndex, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Consumer_RoomName, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Consumer_FloorIndex, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Consumer_Phase_ABC, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Consumer_Phase_L, string.Empty));

            // FV keys are added in declaration order. FV_Model_NKU's value matches its own name,
            // unlike Fider_Nku.
            TextWidgets.Add(new SchemaTextWidget(FV_Model, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(FV_Series, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(FV_Model_NKU, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(FV_Un, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(FV_Uc, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(FV_In, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(FV_Imax, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(FV_Pole, string.Empty));

            // Cable keys come in two sets, suffix _1 then _2. Each set holds eight keys with the
            // same suffixes in the same order, and the trailing digit is the only difference
            // between them.
            TextWidgets.Add(new SchemaTextWidget(Cable_TagNumber_1, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Cable_Model_1, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Cable_Mark_1, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Cable_Section_1, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Cable_Ilong_1, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Cable_Icalc_1, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Cable_dU_1, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Cable_Length_1, string.Empty));

            // Second cable set, matching the first set key for key.
            TextWidgets.Add(new SchemaTextWidget(Cable_TagNumber_2, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Cable_Model_2, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Cable_Mark_2, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Cable_Section_2, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Cable_Ilong_2, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Cable_Icalc_2, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Cable_dU_2, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Cable_Length_2, string.Empty));

            // SwitchGear group of sixteen keys in declaration order. Its last key, SwitchGear_IP,
            // has the value "SwitchGear_IP" with an upper-case IP, while Fider_Ip and Cabinet_Ip
            // end in "Ip".
            TextWidgets.Add(new SchemaTextWidget(SwitchGear_Model, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(SwitchGear_Name, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(SwitchGear_Series, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(SwitchGear_TagNumber, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(SwitchGear_Supply, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(SwitchGear_Pinst, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(SwitchGear_Pcalc, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(SwitchGear_Qcalc, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(SwitchGear_Icalc, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(SwitchGear_Ia, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(SwitchGear_Ib, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(SwitchGear_Ic, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(SwitchGear_Ikz, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(SwitchGear_Cosf, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(SwitchGear_Kc, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(SwitchGear_IP, string.Empty));

            // Contactor group of seven keys. Contactor_Nku resolves to "Contactor_Model_NKU".
            TextWidgets.Add(new SchemaTextWidget(Contactor_Model, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Contactor_Pole, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Contactor_Series, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Contactor_Nku, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Contactor_In, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Contactor_Imin, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Contactor_Imax, string.Empty));

            // Breaker group of five keys: Model, Pole, Series, Nku and In, in that order.
            TextWidgets.Add(new SchemaTextWidget(Breaker_Model, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Breaker_Pole, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Breaker_Series, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Breaker_Nku, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Breaker_In, string.Empty));

            // The Uzdp values are prefixed "UZDP_" in upper case, so the widget keys differ in
            // case from the constant names. The add order (Model, Pole, Model_NKU, In, Series)
            // follows declaration.
            TextWidgets.Add(new SchemaTextWidget(Uzdp_Model, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Uzdp_Pole, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Uzdp_Model_NKU, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Uzdp_In, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Uzdp_Series, string.Empty));

            // The Uzo values keep the mixed-case prefix "Uzo_". However, Uzo_Model_Nku resolves to
            // "Uzo_Model_NKU", so its suffix case differs from the constant name.
            TextWidgets.Add(new SchemaTextWidget(Uzo_Model, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Uzo_Pole, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Uzo_Series, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Uzo_Model_Nku, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Uzo_Model_In, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Uzo_Model_Id, string.Empty));

            // Freq_Trans group of three keys, added in declaration order.
            TextWidgets.Add(new SchemaTextWidget(Freq_Trans_Model, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Freq_Trans_Series, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Freq_Trans_Model_P, string.Empty));

            // The Block and Panel groups close the list with a Model and a TagNumber key each, so
            // Panel_TagNumber is the last widget added.
            TextWidgets.Add(new SchemaTextWidget(Block_Model, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Block_TagNumber, string.Empty));

            TextWidgets.Add(new SchemaTextWidget(Panel_Model, string.Empty));
            TextWidgets.Add(new SchemaTextWidget(Panel_TagNumber, string.Empty));
        }

        /// <summary>
        /// Holds the fider level built at the top of the constructor. It is get-only, so it can be
        /// assigned only there and cannot be replaced later.
        /// </summary>
        public SchemaFiderLevel FiderLevel { get; }
        
        /// <summary>
        /// TaLevel through PnLevel are get-only handles on the seven generic levels. Each is
        /// assigned just before its Levels.Add call in the constructor.
        /// </summary>
        public SchemaColumnLevel TaLevel { get; }
        
        /// <summary>
        /// Built with the string "TAN" for both its constructor argument and WidgetName.
        /// </summary>
        public SchemaColumnLevel TaNLevel { get; }
        
        public SchemaColumnLevel PaLevel { get; }
        
        public SchemaColumnLevel PvLevel { get; }
        
        public SchemaColumnLevel PiLevel { get; }
        
        public SchemaColumnLevel PkLevel { get; }
        
        public SchemaColumnLevel PnLevel { get; }
        
        /// <summary>
        /// The consumer property is declared before the box property, but the constructor adds the
        /// box level to Levels first.
        /// </summary>
        public SchemaConsumerLevel ConsumerLevel { get; }
        
        public SchemaBoxLevel BoxLevel { get; }
        /// <summary>
        /// Widget keys as compile-time constants. C# copies const values into every assembly that
        /// compiles against them, so changing a value here requires rebuilding those assemblies.
        /// Renaming a constant alone leaves the key string unchanged.
        /// </summary>
        public const string Fider_Model = "Fider_Model";
        public const string Fider_Series = "Fider_Series";
        /// <summary>
        /// The value ends in "Model_NKU" rather than repeating the constant's name, so searching
        /// for the text "Fider_Nku" finds no widget.
        /// </summary>
        public const string Fider_Nku = "Fider_Model_NKU";
        public const string Fider_In = "Fider_In";
        public const string Fider_It = "Fider_It";
        public const string Fider_KTrip = "Fider_KTrip";
        public const string Fider_ITrip = "Fider_ITrip";
        public const string Fider_TTrip = "Fider_TTrip";
        public const string Fider_TypTrip = "Fider_TypTrip";
        public const string Fider_ILimit = "Fider_ILimit";
        public const string Fider_Ip = "Fider_Ip";
        public const string Fider_Ia = "Fider_Ia";
        public const string Fider_Ib = "Fider_Ib";
        public const string Fider_Ic = "Fider_Ic";
        public const string Fider_Icm = "Fider_Icm";
        public const string Fider_Id = "Fider_Id";
        public const string Fider_Istart = "Fider_Istart";
        public const string Fider_Ikz_min1 = "Fider_Ikz_min1";
        public const string Fider_Ikz_max1 = "Fider_Ikz_max1";
        public const string Fider_Ikz_min2 = "Fider_Ikz_min2";
        public const string Fider_Ikz_max2 = "Fider_Ikz_max2";
        public const string Fider_Ikz_min3 = "Fider_Ikz_min3";
        public const string Fider_Ikz_max3 = "Fider_Ikz_max3";
        public const string Fider_Pole = "Fider_Pole";
        public const string Fider_Phase_ABC = "Fider_Phase_ABC";
        public const string Fider_Phase_L = "Fider_Phase_L";
        public const string Fider_Pcalc = "Fider_Pcalc";
        public const string Fider_Pinst = "Fider_Pinst";
        public const string Fider_Cosf = "Fider_Cosf";
        public const string Fider_Group_Number = "Fider_Group_Number";
        public const string Fider_Group_Label = "Fider_Group_Label";
        public const string Fider_Delta_U = "Fider_Delta_U";
        public const string Fider_Full_Delta_U = "Fider_Full_Delta_U";
        public const string Fider_Block_Type = "Fider_Block_Type";
        public const string Fider_Block_Number = "Fider_Block_Number";
        public const string Fider_Board_Type = "Fider_Board_Type";
        public const string Fider_Board_Number = "Fider_Board_Number";
        public const string Fider_Board_TagNumber = "Fider_Board_TagNumber";
        public const string Fider_Supply = "Fider_Supply";
        public const string Fider_Ikzshok = "Fider_Ikzshok";
        /// <summary>
        /// Declared here, but added sixth among the fider widgets in the constructor.
        /// </summary>
        public const string Fider_Uzo = "Fider_Uzo";
        public const string Fider_Scalc = "Fider_Scalc";
        public const string Fider_Qcalc = "Fider_Qcalc";
        /// <summary>
        /// Each _norm key repeats an earlier fider key with a _norm suffix appended.
        /// </summary>
        public const string Fider_Pinst_norm = "Fider_Pinst_norm";
        public const string Fider_Pcalc_norm = "Fider_Pcalc_norm";
        public const string Fider_Ip_norm = "Fider_Ip_norm";
        public const string Fider_Cosf_norm = "Fider_Cosf_norm";
        public const string Fider_Istart_norm = "Fider_Istart_norm";
        public const string Fider_Ia_norm = "Fider_Ia_norm";
        public const string Fider_Ib_norm = "Fider_Ib_norm";
        public const string Fider_Ic_norm = "Fider_Ic_norm";
        public const string Fider_UserDescription = "Fider_UserDescription";
        /// <summary>
        /// The TA constants are declared Model first and Grado last, the reverse of where those two
        /// sit in the constructor's Add order.
        /// </summary>
        public const string TA_Model = "TA_Model";
        public const string TA_Series = "TA_Series";
        public const string TA_Un = "TA_Un";
        public const string TA_Phase = "TA_Phase";
        public const string TA_In1 = "TA_In1";
        public const string TA_In2 = "TA_In2";
        public const string TA_Grado = "TA_Grado";
        public const string PA_Model = "PA_Model";
        public const string PA_Series = "PA_Series";
        public const string PA_Un = "PA_Un";
        public const string PA_In = "PA_In";
        public const string PA_Imax = "PA_Imax";
        public const string PA_Grado = "PA_Grado";
        public const string PV_Model = "PV_Model";
        public const string PV_Series = "PV_Series";
        public const string PV_Un = "PV_Un";
        public const string PV_Phase = "PV_Phase";
        public const string PV_Grado = "PV_Grado";
        public const string PI_Model = "PI_Model";
        public const string PI_Series = "PI_Series";
        public const string PI_Un = "PI_Un";
        public const string PI_In = "PI_In";
        public const string PI_In2 = "PI_In2";
        public const string PI_Grado = "PI_Grado";
        public const string PK_Model = "PK_Model";
        public const string PK_Series = "PK_Series";
        public const string PK_Un = "PK_Un";
        public const string PK_In = "PK_In";
        public const string PK_In2 = "PK_In2";
        public const string PK_Grado = "PK_Grado";
        public const string PN_Model = "PN_Model";
        public const string PN_Series = "PN_Series";
        public const string PN_Un = "PN_Un";
        public const string PN_In = "PN_In";
        public const string PN_In2 = "PN_In2";
        public const string PN_Grado = "PN_Grado";
        public const string Cabinet_In = "Cabinet_In";
        public const string Cabinet_Name = "Cabinet_Name";
        public const string Cabinet_Model = "Cabinet_Model";
        public const string Cabinet_Series = "Cabinet_Series";
        /// <summary>
        /// Like Fider_Nku, the value inserts "Model_" before "NKU".
        /// </summary>
        public const string Cabinet_Nku = "Cabinet_Model_NKU";
        public const string Cabinet_TagNumber = "Cabinet_TagNumber";
        public const string Cabinet_Ip = "Cabinet_Ip";
        public const string Cabinet_Fider_Model = "Cabinet_Fider_Model";
        public const string Consumer_TagNumber = "Consumer_TagNumber";
        public const string Consumer_Model = "Consumer_Model";
        public const string Consumer_Series = "Consumer_Series";
        public const string Consumer_Name = "Consumer_Name";
        public const string Consumer_Input = "Consumer_Input";
        public const string Consumer_Pinst = "Consumer_Pinst";
        public const string Consumer_Iinst = "Consumer_Iinst";
        public const string Consumer_Istart = "Consumer_Istart";
        public const string Consumer_CosInst = "Consumer_CosInst";
        public const string Consumer_Count = "Consumer_Count";
        public const string Consumer_Count_Model = "Consumer_Count_Model";
        public const string Consumer_Lt_Count = "Consumer_Lt_Count";
        public const string Consumer_Soc_Count = "Consumer_Soc_Count";
        public const string Consumer_TB_Count = "Consumer_TB_Count";
        public const string Consumer_RoomIndex = "Consumer_RoomIndex";
        public const string Consumer_RoomName = "Consumer_RoomName";
        public const string Consumer_FloorIndex = "Consumer_FloorIndex";
        public const string Consumer_Phase_ABC = "Consumer_Phase_ABC";
        public const string Consumer_Phase_L = "Consumer_Phase_L";
        public const string FV_Model = "FV_Model";
        public const string FV_Series = "FV_Series";
        public const string FV_Model_NKU = "FV_Model_NKU";
        public const string FV_Un = "FV_Un";
        public const string FV_Uc = "FV_Uc";
        public const string FV_In = "FV_In";
        public const string FV_Imax = "FV_Imax";
        public const string FV_Pole = "FV_Pole";
        public const string Cable_TagNumber_1 = "Cable_TagNumber_1";
        public const string Cable_Model_1 = "Cable_Model_1";
        public const string Cable_Mark_1 = "Cable_Mark_1";
        public const string Cable_Section_1 = "Cable_Section_1";
        public const string Cable_Ilong_1 = "Cable_Ilong_1";
        public const string Cable_Icalc_1 = "Cable_Icalc_1";
        public const string Cable_dU_1 = "Cable_dU_1";
        public const string Cable_Length_1 = "Cable_Length_1";
        public const string Cable_TagNumber_2 = "Cable_TagNumber_2";
        public const string Cable_Model_2 = "Cable_Model_2";
        public const string Cable_Mark_2 = "Cable_Mark_2";
        public const string Cable_Section_2 = "Cable_Section_2";
        public const string Cable_Ilong_2 = "Cable_Ilong_2";
        public const string Cable_Icalc_2 = "Cable_Icalc_2";
        public const string Cable_dU_2 = "Cable_dU_2";
        public const string Cable_Length_2 = "Cable_Length_2";
        public const string SwitchGear_Model = "SwitchGear_Model";
        public const string SwitchGear_Name = "SwitchGear_Name";
        public const string SwitchGear_Series = "SwitchGear_Series";
        public const string SwitchGear_TagNumber = "SwitchGear_TagNumber";
        public const string SwitchGear_Supply = "SwitchGear_Supply";
        public const string SwitchGear_Pinst = "SwitchGear_Pinst";
        public const string SwitchGear_Pcalc = "SwitchGear_Pcalc";
        public const string SwitchGear_Qcalc = "SwitchGear_Qcalc";
        public const string SwitchGear_Icalc = "SwitchGear_Icalc";
        public const string SwitchGear_Ia = "SwitchGear_Ia";
        public const string SwitchGear_Ib = "SwitchGear_Ib";
        public const string SwitchGear_Ic = "SwitchGear_Ic";
        public const string SwitchGear_Ikz = "SwitchGear_Ikz";
        public const string SwitchGear_Cosf = "SwitchGear_Cosf";
        public const string SwitchGear_Kc = "SwitchGear_Kc";
        /// <summary>
        /// The only SwitchGear value ending in an upper-case "IP".
        /// </summary>
        public const string SwitchGear_IP = "SwitchGear_IP";
        public const string Contactor_Model = "Contactor_Model";
        public const string Contactor_Pole = "Contactor_Pole";
        public const string Contactor_Series = "Contactor_Series";
        /// <summary>
        /// Resolves to "Contactor_Model_NKU", following the Nku pattern.
        /// </summary>
        public const string Contactor_Nku = "Contactor_Model_NKU";
        public const string Contactor_In = "Contactor_In";
        public const string Contactor_Imin = "Contactor_Imin";
        public const string Contactor_Imax = "Contactor_Imax";
        public const string Breaker_Model = "Breaker_Model";
        public const string Breaker_Pole = "Breaker_Pole";
        public const string Breaker_Series = "Breaker_Series";
        public const string Breaker_Nku = "Breaker_Model_NKU";
        public const string Breaker_In = "Breaker_In";
        /// <summary>
        /// Upper-case "UZDP_" prefix in every Uzdp value, while the constant names use "Uzdp_".
        /// </summary>
        public const string Uzdp_Model = "UZDP_Model";
        public const string Uzdp_Pole = "UZDP_Pole";
        public const string Uzdp_Model_NKU = "UZDP_Model_NKU";
        public const string Uzdp_In = "UZDP_In";
        public const string Uzdp_Series = "UZDP_Series";
        public const string Uzo_Model = "Uzo_Model";
        public const string Uzo_Pole = "Uzo_Pole";
        public const string Uzo_Series = "Uzo_Series";
        /// <summary>
        /// The value ends in upper-case "NKU", although the constant name ends in "Nku".
        /// </summary>
        public const string Uzo_Model_Nku = "Uzo_Model_NKU";
        public const string Uzo_Model_In = "Uzo_Model_In";
        public const string Uzo_Model_Id = "Uzo_Model_Id";
        public const string Freq_Trans_Model = "Freq_Trans_Model";
        public const string Freq_Trans_Series = "Freq_Trans_Series";
        public const string Freq_Trans_Model_P = "Freq_Trans_Model_P";
        public const string Block_Model = "Block_Model";
        public const string Block_TagNumber = "Block_TagNumber";
        /// <summary>
        /// Panel_Model and Panel_TagNumber are the last constants, matching the last two widgets
        /// added in the constructor.
        /// </summary>
        public const string Panel_Model = "Panel_Model";
        public const string Panel_TagNumber = "Panel_TagNumber";
    }
}

namespace Prisarix.ObjectLib.SCS.Db;

// Ресурсы
public enum Images
{
   /// <summary>
   /// Every member has an explicit number from 0 to 26; keep the numbers unique when adding
   /// members.
   /// </summary>
   db = 0,

   connector = 1,

   /// <summary>
   /// Рабочее место
   /// </summary>
   WorkPlace = 2,

   GroupConnection = 3,

   ShellDistr = 4,

   SocketPanel = 5,

   PhoneCross = 6,

   /// <summary>
   /// Коммутационная панель
   /// </summary>
   CommutationPanel = 7,

   /// <summary>
   /// Кабельная панель
   /// </summary>
   CabelOrganaizer = 8,

   /// <summary>
   /// Активное оборудование
   /// </summary>
   Commutator = 9,

   PortObject = 10,

   Port = 11,

   ServiceColumn = 12,

   PortModule = 13,

   /// <summary>
   /// Порт подключен кабелем
   /// </summary>
   AttachedPort = 14,

   /// <summary>
   /// Свободный порт
   /// </summary>
   DettachedPort = 15,

   /// <summary>
   /// Порт с перебросом
   /// </summary>
   OverPort = 16,

   /// <summary>
   /// Неиспользуемый порт
   /// </summary>
   UnusedPort = 17,

   /// <summary>
   /// Plus and Cable follow the port-state images in numbering.
   /// </summary>
   Plus = 18,

   Cable = 19,

   /// <summary>
   /// люк
   /// </summary>
   hatch = 20,

   /// <summary>
   /// Phone profile and cabin, and the states of a panel port's connection box (attached,
   /// unattached, unused, counted in the calculation).
   /// </summary>
   PhoneProfile = 21,

   PhoneCabin = 22,

   AttachedConnectionBox = 23,

   UnattachedConnectionBox = 24,

   UnusedConnectionBoxImage = 25,

   IncludedInTheCalculationImage = 26,

   /// <summary>
   /// Тип рабочего места: the work place image, under the name the work place selection calls it
   /// </summary>
   ТипРабочегоМеста = WorkPlace,
}

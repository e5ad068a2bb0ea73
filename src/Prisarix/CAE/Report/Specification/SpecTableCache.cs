/*
 * Maps database reference types to the specification record types built from them, and creates
 * typed specification objects from a reference type, an id and a count. The map is built on the
 * first GetRefToDbObjectType call by reading every table of the DocCore schema named by
 * SchemaName, or "SpecificationPattern" when that is null or empty. It is not rebuilt afterward,
 * so a later SchemaName change has no effect. GetRealSpecObject returns null when the type is
 * unmapped or the created instance is not a specification object.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Prisarix.Utils;

namespace Prisarix.CAE.Report.Specification
{
    public class SpecTableCache
    {
        /// <summary>
        /// Имя схемы спецификации в DocCore. Должно быть установлено до первого GetRefToDbObjectType.
        /// </summary>
        public static string SchemaName { get; set; }

        /// <summary>
        /// Словарь <docRef type, object type>.
        /// Ключ - тип указателя IDbRef.
        /// Значение - тип объекта IDbObject, используемый в типизированной версии GetRefToDbObject
        /// </summary>
        static Dictionary<System.Type, System.Type> CachedTypes
                                                                                  {
                                                                                      get;
                                                                                      set;
                                                                                  }

        /// <summary>
        /// Создать тип, с указателем на объект базы данных
        /// Тип с указателем с ключом key. Используется в типизированной версии GetRefToDbObject
        /// </summary>
        /// <param name="key">Ключ</param>
        /// <returns>Тип GetRefToDbObject</returns>
        public static System.Type GetRefToDbObjectType(System.Type key)
        {
            if (key == null) return null;
            // A null key returns before this line, so it never triggers the load.
            CachedTypes ??= LoadCachedTypes(CwPlatform.ResolveNotNull<Acad.Net.IAcadNetFactory>(),
                                            string.IsNullOrEmpty(SchemaName) ? "SpecificationPattern" : SchemaName);

            return CachedTypes.GetValueOrDefault(key);
        }

        public static CAE.Model.BoM.IDbSpecificationObject GetRealSpecObject(Acad.IAcadNet net, System.Type dbIdType,
                                                                             int dbId, double specCount)
        {
            Guard.ThrowIf.Argument.IsNull(net);
            // An unregistered dbIdType yields null here, and the method returns null instead of
            // throwing.
            var flatType = GetRefToDbObjectType(dbIdType);
            if (flatType == null)
            {
                return null;
            }

            var specObject = net.ObjectFactory.CreateObjectInstance(flatType) as CAE.Model.BoM.IDbSpecificationObject;
            if (specObject == null)
            {
                return null;
            }

            // The new instance gets only the id and count; its other fields stay as the factory
            // created them.
            specObject.DbId = dbId;
            specObject.SpecCount = specCount;
            return specObject;
        }

        internal static Dictionary<System.Type, System.Type> LoadCachedTypes(Acad.Net.IAcadNetFactory netFactory, string schemaName)
        {
            var net = netFactory.NewNet();
            var cache = new Dictionary<System.Type, System.Type>();
            foreach (Kit.Doc_Core.DocSchemaTable schemaTable in Studio.DocCore.DocSchema.GetSchema(schemaName)
                                                                         .SchemaTables)
            {
                // Таблицы, экземпляр записи которых создать нельзя, в кэш не идут.
                if (!Acad.Emit.ObjectCreatorHelper.CanCreate(schemaTable.TableType))
                {
                    Trace.WriteLine("SpecTableCache: таблица спецификации " + schemaTable.TableType.FullName
                                    + " пропущена, экземпляр создать нельзя. Записи этого типа не попадут в спецификацию.");
                    continue;
                }

                var tableObj = net.ObjectFactory.CreateObjectInstance(schemaTable.TableType);
                // Tables whose records reference the database are keyed by the runtime type of
                // their empty reference, so a reference type leads to its table; a table with no
                // empty reference is left out.
                if (tableObj is Data.IRefToDb refToDb)
                {
                    if (refToDb.EmptyDbRef != null)
                    {
                        var key = refToDb.EmptyDbRef.GetType();
                        // TryAdd keeps the first table found for a reference type and ignores
                        // later tables with the same key.
                        cache.TryAdd(key, schemaTable.TableType);
                    }
                }
                else
                {
                    if (tableObj is CAE.Model.BoM.IDbSpecificationObject)
                    {
                        // Plain specification tables map to themselves, so their own type used as
                        // the key returns that type unchanged.
                        cache.TryAdd(schemaTable.TableType, schemaTable.TableType);
                    }
                }
            }

            return cache;
        }
    }
}

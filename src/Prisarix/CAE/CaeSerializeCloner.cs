/*
 * Writes an object graph to a file and reads it back with BinaryFormatter, using a
 * PrisarixSerializationBinder to control type binding. Each method opens and closes its own
 * FileStream. A SerializationException, or a failure to open the file for reading, is rethrown as
 * a plain Exception whose localized message holds the file name and the original exception.
 * Loading a missing file is not an error and yields null.
 */
using System;
using Prisarix.Platform.Localization;
using Prisarix.Utils.IO;
using Prisarix.CAE.Localization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Prisarix.CAE
{
    public class CaeSerializeCloner
    {
        #region methods

        /// <summary>
        /// FileMode.Create overwrites an existing file. Only SerializationException is wrapped, and
        /// other exceptions propagate after finally closes the stream. On the wrapped path Close
        /// runs twice; a second Close on a FileStream has no effect.
        /// </summary>
        public static void SaveToFile(string fileName, object obj)
        {
            var stream = new FileStream(fileName, FileMode.Create);
            var formatter = new BinaryFormatter { Binder = new PrisarixSerializationBinder() };
            try
            {
                formatter.Serialize(stream, obj);
            }
            catch (SerializationException e)
            {
                stream.Close();
                throw new Exception(string.Format(@CaeProjectLocalizationDictionary.НеУдалосьЗаписатьФайл_0_Exception_1_.GetLocalizedString(), fileName, e));
            }
            finally
            {
                stream.Close();
            }
        }

        /// <summary>
        /// The array is serialized as a single graph. Reading it back through LoadFromFile gives an
        /// object that must be cast to object[].
        /// </summary>
        public static void SaveToFile(string fileName, object[] objArr)
        {
            var stream = new FileStream(fileName, FileMode.Create);
            var formatter = new BinaryFormatter { Binder = new PrisarixSerializationBinder() };
            try
            {
                formatter.Serialize(stream, objArr);
            }
            catch (SerializationException e)
            {
                stream.Close();
                throw new Exception(string.Format(@CaeProjectLocalizationDictionary.НеУдалосьЗаписатьФайл_0_Exception_1_.GetLocalizedString(), fileName, e));
            }
            finally
            {
                stream.Close();
            }
        }

        public static void LoadFromFile(string fileName, out object obj)
        {
            // obj is set to null first, so a missing file returns null with no exception.
            obj = null;
            if (!File.Exists(fileName))
                return;

            FileStream stream = null;
            try
            {
                // Opened read-only with FileShare.Read, so other readers may hold the file open at
                // the same time. Any failure to open is wrapped with the file name.
                stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (Exception e)
            {
                throw new Exception(string.Format(@CaeProjectLocalizationDictionary.ФайлНеМожетБытьОткрыт_0__1_.GetLocalizedString(), fileName, e));
            }

            var formatter = new BinaryFormatter { Binder = new PrisarixSerializationBinder() };

            try
            {
                obj = formatter.Deserialize(stream);
            }
            catch (SerializationException e)
            {
                stream.Close();
                throw new Exception(string.Format(@CaeProjectLocalizationDictionary.НеУдалосьЗагрузить_0__1_.GetLocalizedString(), fileName, e));
            }
            finally
            {
                stream.Close();
            }
        }

        #endregion
    }
}

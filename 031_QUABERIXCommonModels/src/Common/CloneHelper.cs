/*
 * Makes a deep copy of an object by writing it to an in-memory stream with BinaryFormatter and
 * reading it back.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace QUABERIX.Common.Models.Common
{
    public static class CloneHelper
    {
        /// <summary>
        /// 深度Clone
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static T Clone<T>(this T source)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // The object graph must be serializable for BinaryFormatter, otherwise Serialize
                // throws.
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, source);
                // Rewinds the stream so that Deserialize reads from where Serialize began; without
                // this step the read would start at the end.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}

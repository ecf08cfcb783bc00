/*
 * Two static helpers: a deep copy made by writing an object graph to memory with BinaryFormatter
 * and reading it back, and a check for a 64-bit process.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;

namespace NORDEREN.libUtil
{
    public class Util
    {
        public static object DeepClone(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            object result = null;

            using (MemoryStream memStream = new MemoryStream())
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();

                binaryFormatter.Serialize(memStream, obj);

                // Rewinds the stream so Deserialize reads from the start; every object in the
                // graph must be serializable or Serialize throws.
                memStream.Position = 0;

                result = binaryFormatter.Deserialize(memStream);
            }

            return result;
        }
        public static bool Isx64()
        {
            return (IntPtr.Size == 8);
        }
    }
}

/*
 * Copies any serializable object by writing it to a memory stream with BinaryFormatter and reading
 * it back as a new object.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace ip
{
    public static class ExtensionMethods
    {
        //General purpose deep copy with a binary stream
        public static T DeepClone<T>(this T a)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, a);
                // Rewinds the stream so reading starts at the first written byte.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}

using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Assets.Source.Modules.DataHandling
{
    /// <summary>
    /// Writes and reads the save files (the data containers) with BinaryFormatter.
    /// </summary>
    public static class DataSerializer
    {
        /// <summary>
        /// Without allowOverWrite the file is written afresh; with it the object is appended.
        /// </summary>
        public static void WriteToBinaryFile<T>(string _filePath, T _objectToWrite, bool allowOverWrite = false)
        {
            using (Stream stream = File.Open(_filePath, allowOverWrite ? FileMode.Append : FileMode.Create))
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(stream, _objectToWrite);
            }
        }

        /// <summary>
        /// Throws when the file is missing or cannot be read back as T.
        /// </summary>
        public static T ReadFromBinaryFile<T>(string _filePath)
        {
            using (Stream stream = File.Open(_filePath, FileMode.Open))
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                return (T)binaryFormatter.Deserialize(stream);
            }
        }
    }
}

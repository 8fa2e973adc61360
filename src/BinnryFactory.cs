/*
 * Turns objects into Base64 text with BinaryFormatter and back again. GetObjectClone chains the
 * two steps to make a deep copy through a full serialize and deserialize round trip. The byte
 * helpers only convert between raw bytes and Base64 and use no formatter.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class BinnryFactory {

    public BinnryFactory() {
    }

    /// <summary>
    /// The clone shares no references with the input. The whole object graph must be serializable,
    /// or the serialize step throws.
    /// </summary>
    public static T GetObjectClone<T>(T serializeObj) {
        string obj = SerializeObject<T>(serializeObj);
        return DeserializeObject<T>(obj);
    }

    /// <summary>
	/// シリアライズ (バイナリをbase64文字列化して送出 (実装: System.Runtime.Serialization.Formatters.Binary.BinaryFormatter))
	/// </summary>
	public static string SerializeObject<T>(T serializeObj) {
		string objectString = string.Empty;

		using (MemoryStream stream = new MemoryStream()) {
			BinaryFormatter binformatter = new BinaryFormatter();

			try {
				binformatter.Serialize(stream, serializeObj);

				objectString = Convert.ToBase64String(stream.ToArray());
			} catch (System.Runtime.Serialization.SerializationException e) {
				// A serialization failure is written to the console and then rethrown, so callers
				// still receive the exception.
				Console.WriteLine ("Failed to serialize. Reason: " + e.Message);
				throw;
			} finally {
				stream.Close ();
			}

			return objectString;
		}
	}
    //Stream(byte)
	public static string Serialize(byte[] buffer) {
		return Convert.ToBase64String(buffer);
	}
    /// <summary>
    /// デシリアライズ (base64文字列をバイナリへ変換)
    /// </summary>
    public static byte[] Deserialize(string base64String) {
		return Convert.FromBase64String (base64String);
	}

	/// <summary>
	/// デシリアライズ (base64文字列をobjectへ変換 (実装: System.Runtime.Serialization.Formatters.Binary.BinaryFormatter))
	/// </summary>
	public static T DeserializeObject<T>(string base64String) {
		using (MemoryStream stream = new MemoryStream( Convert.FromBase64String(base64String))) {
			BinaryFormatter binformatter = new BinaryFormatter ();
			// The cast throws InvalidCastException when the stored object is not a T.
			return (T)binformatter.Deserialize(stream);
		}
	}
}

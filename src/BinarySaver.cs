/*
 * Writes any serializable object graph to a file with BinaryFormatter and reads it back.
 * Serialization errors are logged and rethrown, and the stream is closed in either case. Only
 * loading restricts the accepted types, through SaveBinder.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.Collections;


public static class BinarySaver
{
	public static void Save(object obj, string fileName)
		{
    		FileStream sr = new FileStream(fileName, FileMode.Create);
    		BinaryFormatter bf = new BinaryFormatter();
			try
			{
    			bf.Serialize(sr, obj);
			}
			catch (SerializationException e)
			{
				Debug.Log("Failed to serialize. Reason: " + e.Message);
				// Rethrown after logging so the caller still sees the failure; the finally block
				// closes the stream as it propagates.
				throw;
			}
			finally
			{
				sr.Close();
			}
		}

		public static object Load(string fileName)
		{
			if (!File.Exists(fileName))
			{
				// A missing file yields null rather than an exception, so callers must check the
				// result for null.
				return null;
			}

			FileStream sr = new FileStream(fileName, FileMode.Open);
			object obj = null;
			try
			{
    			BinaryFormatter bf = new BinaryFormatter();
    			bf.Binder = new SaveBinder();
    			obj = bf.Deserialize(sr);
			}
			catch (SerializationException e)
			{
				Debug.Log("Failed to deserialize. Reason: " + e.Message);
				throw;
			}
			finally
			{
				sr.Close();
			}
			return obj;
		}

		/// <summary>
		/// Binds only the types a save holds, so a file holding any other type is refused.
		/// </summary>
		class SaveBinder : SerializationBinder
		{
			static readonly System.Type[] saved = { typeof(Hashtable), typeof(ObjectSaver), typeof(ObjectSaver.ColorSL), typeof(ObjectSaver.VectorSL), typeof(ObjectSaver.QuaternionSL) };

			public override System.Type BindToType(string assemblyName, string typeName)
			{
				// Matches on the full type name alone, ignoring assemblyName; any unlisted name
				// throws, which Load logs and rethrows.
				foreach (System.Type type in saved)
					if (type.FullName == typeName)
						return type;
				throw new SerializationException("Not a type of a save: " + typeName);
			}
		}

}

using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;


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
				return null;
			}

			FileStream sr = new FileStream(fileName, FileMode.Open);
			object obj = null;
			try
			{
    			BinaryFormatter bf = new BinaryFormatter();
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

}

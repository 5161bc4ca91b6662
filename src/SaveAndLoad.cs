/*
 * Saves and restores scene objects through BinarySaver as a Hashtable of ObjectSaver entries. A
 * save walks the objects list, keys each entry by object name and records the prefab name and
 * serial from TypeHolder along with position and rotation. It can then destroy the saved objects.
 * A load rebuilds each entry from Resources at "GENERATION/Prefabs/{name}s/{name}{serial}",
 * restores the transform and appends the object to objects. The file is persistentDataPath plus
 * fileName, which Awake must prepare before any save or load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
public class SaveAndLoad : MonoBehaviour
{

    //Saver of GameObjects
    public bool isSave = false;
	public bool isLoad = false;
    
	GameObject go;
	string loadPath;
    
	public string fileName= "SaveMe.neo";
	public bool isDestroyOnSave = true;
	/// <summary>
	/// Only objects in this list are saved. Loads append to it without clearing it.
	/// </summary>
	public List<GameObject>objects = new List<GameObject>();//.................Непосредственно активные объекты на сцене 
	
	

	void Awake()
	{
        // Save and load calls before Awake would use a null path prefix.
        loadPath = Application.persistentDataPath + "/";
	}
    //--------------------------LOAD COROUTINE-------------------------//
	IEnumerator LoadCorutine()
	{
        // Loading is delayed by 0.1 s.
        yield return new WaitForSeconds(0.1f);
        Hashtable toLoad = BinarySaver.Load(loadPath+fileName) as Hashtable;
		if(toLoad == null)
		{
			Debug.Log("No File Found");
			yield break;
		}
	
		ICollection coll = toLoad.Values;
		// The foreach casts every stored value to ObjectSaver.
		foreach (ObjectSaver obj in coll)
		{
			// Example: nameObject "Tree" with Serial 3 loads "GENERATION/Prefabs/Trees/Tree3".
			GameObject g =  Instantiate(Resources.Load("GENERATION/Prefabs/"+obj.GetObjectPath()+"s/"+obj.GetObjectPath()+obj.GetIndex())) as GameObject;
			g.transform.position = obj.GetPosition();
			g.transform.rotation = obj.GetRotation();
			// Every restored object takes the bare prefab name, so repeated names get an
			// instance-ID suffix at the next save.
			g.name = obj.GetObjectPath();
			objects.Add(g);
			
		}
	}
	public void Loadfunc()
	{
        StartCoroutine(LoadCorutine());
    }
	public void Savefunc()
	{
        Hashtable objToSave = new Hashtable();
		int objcCount = objects.Count;
        for (int i = 0; i < objcCount; i++)
        {
            if(objects[i] != null)
            {
                GameObject go = objects[i];
                TypeHolder th = go.GetComponent<TypeHolder>();
                // Hashtable.Add throws on a duplicate key. Appending the instance ID makes the
                // second "Tree" a distinct key such as "Tree-1234".
                if (objToSave.ContainsKey(go.name))
                    go.name +=  go.GetInstanceID();
                objToSave.Add(go.name,new ObjectSaver(go,th.nameObject,th.Serial));

            }
            
        }
		// The list is not cleared. Destroyed entries later compare equal to null, and the null
		// check above skips them.
		if(isDestroyOnSave)
		{
			for (int i = 0; i < objcCount; i++)
			{
				Destroy(objects[i]);
			}
		}
		BinarySaver.Save(objToSave, loadPath+fileName);
	}
	/// <summary>
	/// The save steps are the same as Savefunc, with log messages added.
	/// </summary>
	public void SaveBtn()
	{
		Debug.Log("Location Saved");
		Hashtable objToSave = new Hashtable();
		int objsCount = objects.Count;
		for(int i = 0; i < objsCount;i++)
		{
			GameObject go = objects[i] ;
			if(go == null)
				continue;
			TypeHolder th = go.GetComponent<TypeHolder>();
			if(objToSave.ContainsKey(go.name))
				go.name += go.GetInstanceID();
			objToSave.Add(go.name,new ObjectSaver(go,th.nameObject,th.Serial));
		}
		if(isDestroyOnSave)
		{
			for (int i = 0; i < objsCount; i++)
			{
				Destroy(objects[i]);
			}
		}
		BinarySaver.Save(objToSave, loadPath+fileName);
	}
	/// <summary>
	/// A synchronous load that runs immediately, without the coroutine's delay.
	/// </summary>
	public void LoadLocation()
	{
      
		Debug.Log("Load Started");
		Hashtable toLoad = BinarySaver.Load(loadPath+fileName) as Hashtable;
		if(toLoad == null)
		{
			Debug.Log("No File Found");
			return;
		}
		
		ICollection coll = toLoad.Values;
		foreach (ObjectSaver obj in coll)
		{
			GameObject g =  Instantiate(Resources.Load("GENERATION/Prefabs/"+obj.GetObjectPath()+"s/"+obj.GetObjectPath()+obj.GetIndex())) as GameObject;
			g.transform.position = obj.GetPosition();
			g.transform.rotation = obj.GetRotation();
			g.name = obj.GetObjectPath();
			objects.Add(g);
        }
		Debug.Log("Load Finished");
    }
	
}

/// <summary>
/// A serializable snapshot of one object. Unity's Vector3 and Quaternion are copied into
/// plain-float wrappers.
/// </summary>
[Serializable()]
public class ObjectSaver
{
    private String objectPath;
	private ColorSL color;
	private VectorSL position;
	private QuaternionSL rotation;
	private int index;
	public string objectType;
	
	public ObjectSaver(GameObject obj,string nameObject, int Serial)
    { 
		index = Serial;
        position = new VectorSL(obj.transform.position);
        rotation = new QuaternionSL(obj.transform.rotation);
        objectPath = nameObject;
    }
	/// <summary>
	/// GetObjectPath
	/// </summary>
	public String GetObjectPath()
	{
        return objectPath;
    }
	
		public Color GetColor()
		{
	       return color.GetColor();
		}
		public int GetIndex()
        {
        return index;
        }
	
	public Vector3 GetPosition()
	{
        return position.GetPosition();
    }
	public Quaternion GetRotation()
	{
        return rotation.GetRotation();
    }
	[Serializable()]
	public class ColorSL
	{
		private float R;
		private float G;
		private float B;
		private float A;
		
		public ColorSL(Color color)
		{
			R = color.r;
			G = color.g;
			B = color.b;
			A = color.a;
		}
		
		public Color GetColor()
		{
			return new Color(R,G,B,A);
		}
	}
	
	[Serializable()]
	public class VectorSL
	{
		
		private float X;
		private float Y;
		private float Z;
		
		
		public VectorSL(Vector3 pos)
		{
			
			
			X = pos.x;
			Y = pos.y;
			Z = pos.z;
			
			
		}
		public Vector3 GetPosition()
		{
			return new Vector3(X, Y, Z);
		}
	}


	[Serializable()]
	public class QuaternionSL
	{
		
		private float W;
		private float X;
		private float Y;
		
		private float Z;
		
		
		
		
		public QuaternionSL(Quaternion qua)
		{
			W = qua.w;
			X = qua.x;
			Y = qua.y;
			
			Z = qua.z;
		}
		
		public Quaternion GetRotation()
		{
			// W is stored first, but it is passed last, matching the Quaternion(x, y, z, w)
			// constructor.
			return new Quaternion(X,Y,Z,W);
		}
	}
	
}

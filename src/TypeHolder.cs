/*
 * Holds the prefab name and serial that SaveAndLoad uses to rebuild this object.
 */
using UnityEngine;

public class TypeHolder : MonoBehaviour
{
  
    public string nameObject;
	public int Serial;

}

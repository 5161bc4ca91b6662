/*
 * Either builds a new world from prefabs in Resources or restores a saved one, depending on
 * whether PlayerPrefs holds the key PosX. For a new world, four parallel lists describe each
 * category: folder name, prefab count, clearance radius and attempt count. The lists are sorted
 * together by radius, prefabs are loaded per category, and categories are placed from the largest
 * radius down at random points tested with Physics.CheckSphere. Placed objects are collected in
 * objects and handed to SaveAndLoad, while GroundGeneration builds the ground in both branches.
 * The restore branch has SaveAndLoad and SavePlayerPosition rebuild the scene and the player.
 */
using UnityEngine;
using System.Collections.Generic;

public class Generation_v2 : MonoBehaviour {
	public GameObject mainUI;
	public bool isDeleteData;
	
	public GameObject[] Borders;
	
	public TerrainData terrainData;
	
	public bool isSpawnPlayer = true;
	
	
	
	private GameObject Instan;
	
	private TypeHolder TH;
	
	/// <summary>
	/// Entry i of each of the four lists describes the same category, so any edit must keep their
	/// lengths and order matched.
	/// </summary>
	public string[] listOfFolders = new string[] {"Labyrint", "Tree", "Plant", "Crystal", "Village", "House", "Rock", "Cave", "Spawn", "CreepSpawnSpot", "Tower", "Altar", "littleRock"};
	public int[]	listOfItemsnumbers = new int[] {1, 4, 5, 1, 1, 1, 4, 1, 1, 4, 1, 1, 1};
	public float[]	listOfRadiuses = new float[] {120,	3,	1,	1,	20,	20,	70,	40,	20,	20,	20,	20,	1};
	public int[]	listOfmaxNum = new int[] {1, 	5000,	5000,  40,	2,	5,	50,	2,	1,	20,	5,	1,	500};
	
	public int radiusBorders = 30;
	
	private bool isInstant;
	
	private bool isEditor;
	
	private bool isGenerateNew = true;
	
	public Vector3 _terrainSize = new Vector3(1000,500,1000); 
	
	
	public List<GameObject> objects = new List<GameObject>();
    
	void Start () 
	{
		
		// Deleting PosX makes the check below treat this run as a new world.
		if(isDeleteData)
			PlayerPrefs.DeleteKey("PosX");
		isGenerateNew = !(PlayerPrefs.HasKey("PosX"));
		
		
		
		if(isGenerateNew)
		{
			mainUI.SetActive(false);
			GameObject allLevels = new GameObject("Location");
			
			GameObject[][] Objects = new GameObject[listOfFolders.Length][];
			
			///sort
			
			for (int i = 0; i < listOfRadiuses.Length - 1; i++) 
			{
				for (int j = 0; j < listOfRadiuses.Length - i - 1; j++) 
				{
					if (listOfRadiuses[j] > listOfRadiuses[j + 1]) 
					{
						string tempFolder = listOfFolders[j];
						float tempRadius = listOfRadiuses[j];
						int tempItemsNumber = listOfItemsnumbers[j];
						int tempMaxNum = listOfmaxNum[j];
						
						listOfRadiuses[j] = listOfRadiuses[j + 1];
						listOfFolders[j] = listOfFolders[j + 1];
						listOfItemsnumbers[j] = listOfItemsnumbers[j + 1];
						listOfmaxNum[j] = listOfmaxNum[j + 1];
						
						listOfFolders[j + 1] = tempFolder;
						listOfRadiuses[j + 1] = tempRadius;
						listOfItemsnumbers[j + 1] = tempItemsNumber;
						listOfmaxNum[j + 1] = tempMaxNum;
					}
				}
			}
			
			for(int k = 0; k < listOfFolders.Length; k++)
			{
				GameObject[] tempObjects = new GameObject[listOfItemsnumbers[k]];
				for(int j =1; j<=listOfItemsnumbers[k]; j++)
				{
					// Prefabs are numbered from 1, so for Tree and j = 3 the path is
					// GENERATION/Prefabs/Trees/Tree3; listOfItemsnumbers must match the prefabs
					// present.
					tempObjects[j-1] = Resources.Load<GameObject>("GENERATION/Prefabs/"+listOfFolders[k]+"s/"+listOfFolders[k]+j);
					
					// The TypeHolder goes on the loaded prefab itself, so every clone made from it
					// carries the category name and number.
					if(tempObjects[j-1].GetComponent<TypeHolder>() == null)
					{
						TH = tempObjects[j-1].AddComponent<TypeHolder>();
						TH.nameObject = listOfFolders[k];
						TH.Serial = j;
					}
				}
				Objects[k] = tempObjects;
			}
			
			if(isEditor)
			{
				GameObject groupBorders = SpawnBorders();
				groupBorders.transform.parent = allLevels.transform;
			}
			// Walks the sorted lists backwards, placing the largest-radius categories first.
			for(int i = Objects.Length-1; i >= 0; i--)
			{
				isInstant = false;
				GameObject group = new GameObject(listOfFolders[i]);
				if(isEditor)
					group.transform.parent = allLevels.transform;
				for (int j = 0; j < listOfmaxNum[i]; j++) 
				{
					// Once a category with radius 5 or less is reached, radiusBorders stays 0 for
					// it and all later, smaller ones, so small props may reach the edge.
					if(listOfRadiuses[i] <= 5)
						radiusBorders = 0;
					// The first object of each category is retried until a free spot turns up;
					// later attempts get one try each and are dropped on overlap.
					if(!isInstant)
					{
						while(!isInstant)
						{
							// With radiusBorders 30 and a Rock radius of 70, x and z fall in
							// 100..900.
							Vector3 randomPosition = new Vector3(Random.Range(0+radiusBorders+listOfRadiuses[i], _terrainSize.x-radiusBorders-listOfRadiuses[i]), 0, Random.Range(0+listOfRadiuses[i]+radiusBorders, _terrainSize.z-radiusBorders-listOfRadiuses[i]));
							if(!Physics.CheckSphere(randomPosition, listOfRadiuses[i]))
							{
								Instan = Instantiate(Objects[i][Random.Range(0, listOfItemsnumbers[i])], randomPosition, Quaternion.Euler(0, Random.Range(0, 360), 0));
								objects.Add(Instan);
								if(isEditor)
								Instan.transform.parent = group.transform;
								isInstant = true;
							}
						}
					}
					else
					{
						Vector3 randomPosition = new Vector3(Random.Range(0+radiusBorders+listOfRadiuses[i], _terrainSize.x-radiusBorders-listOfRadiuses[i]), 0, Random.Range(0+listOfRadiuses[i]+radiusBorders, _terrainSize.z-radiusBorders-listOfRadiuses[i]));
						if(!Physics.CheckSphere(randomPosition, listOfRadiuses[i]))
						{
							Instan = Instantiate(Objects[i][Random.Range(0, listOfItemsnumbers[i])], randomPosition, Quaternion.Euler(0, Random.Range(0, 360), 0));
							objects.Add(Instan);
							if(isEditor)
								Instan.transform.parent = group.transform;
						}
					}
					
					// Looks at the last instantiated object. A PlayerSpawn puts the player on it,
					// facing SpawnLookTarget by yaw only, and moves ground and sky under the
					// player at height 0.
					if(isSpawnPlayer && Instan.tag=="PlayerSpawn")
					{
						GameObject player = GameObject.FindGameObjectWithTag("Player");
						player.transform.position = Instan.transform.position;
						player.transform.rotation = Quaternion.LookRotation(GameObject.FindGameObjectWithTag("SpawnLookTarget").transform.position+ Vector3.up - player.transform.position);
						player.transform.rotation = Quaternion.Euler(0, player.transform.rotation.eulerAngles.y, 0);
						GetComponent<GroundGeneration>().SetGroundPosition(player.transform.position - Vector3.up*player.transform.position.y);
						GetComponent<SunController>().SetSkyPosition(player.transform.position - Vector3.up*player.transform.position.y);
					}
				}
			}
			// Ground is built only after all categories are placed.
			GetComponent<GroundGeneration>().GenerateGround();
			GetComponent<SaveAndLoad>().objects = objects;
		}
		else
		{
			GetComponent<GroundGeneration>().GenerateGround();
			GetComponent<SaveAndLoad>().LoadLocation();
			GetComponent<SavePlayerPosition>().setPlayerPossition();
		}
    }
	
	private GameObject SpawnBorders()
	{	
		GameObject group = new GameObject("groupBorders");
		group.AddComponent<MeshFilter>();
		// Runs for k = 0 and k = 1000 only. With radiusBorders 30, each line has 34 pieces (j =
		// 0..990), and the second pass swaps x and z for the other two edges, giving 136 pieces in
		// all.
		for(float k = 0; k <= _terrainSize.x; k+=_terrainSize.x)
		{
			for(int j = 0; j < _terrainSize.z; j+=radiusBorders)
			{
				Vector3 randomPosition = new Vector3(k, 0, j);
				Instan = Instantiate(Borders[Random.Range(0, Borders.Length)], randomPosition, Quaternion.Euler(0, Random.Range(-20, 20), 0));
				Instan.transform.parent = group.transform;
			}
		}
		for(float k = 0; k <= _terrainSize.x; k+=_terrainSize.x)
		{
			for(int j = 0; j < _terrainSize.z; j+=radiusBorders)
			{
				Vector3 randomPosition = new Vector3(j, 0, k);
				Instan = Instantiate(Borders[Random.Range(0, Borders.Length)], randomPosition, Quaternion.Euler(0, Random.Range(270, 300), 0));
				Instan.transform.parent = group.transform;
			}
		}
		return group;
	}
}

/*
 * Builds a 1000 by 1000 world once at start. It rings the edge with border pieces, then places
 * labyrinths, rocks, caves, a spawn point, houses, villages, trees, crystals and plants at random
 * points, keeping each point only where Physics.CheckSphere finds no collider within that
 * category's radius. Every piece is parented under one of four groups below a root named Location,
 * and a Terrain built from terrainData is added last. Each prefab array is indexed at random, so
 * it needs at least one entry whenever its count is above zero. When isGenerateNew is false, the
 * saved location prefab is loaded from Resources instead.
 */
using UnityEngine;

public class GenerationScript : MonoBehaviour {
	
	public GameObject[] Labyrints, Trees, Cryslals, Plants, Vilages, Houses, Rocks, Caves, Borders, Spawns;
	
	public TerrainData terrainData;
	public bool isGenerateNew = true;
	
	
	/// <summary>
	/// Counts are attempts, not guarantees: a candidate point that overlaps a collider is dropped
	/// without retry, so fewer objects may appear.
	/// </summary>
	public int maxLabyrints = 1, maxTrees = 5000, maxCryslals = 40, maxPlants = 5000, maxVilages = 2, maxHouses = 2, maxRocks = 50, maxCaves = 2, maxSpawn = 1;
	/// <summary>
	/// Each radius is both the clearance sphere for the overlap test and, for the inset categories,
	/// the margin kept from the edge on top of radiusBorders.
	/// </summary>
	public int radiusLabyrints = 120, radiusTrees = 3, radiusCryslals = 1, radiusPlants = 1, radiusVilages = 20, radiusHouses = 20, radiusRocks = 50, radiusCaves = 40, radiusBorders = 30, radiusSpawn = 20;
	
	private GameObject Instan;
	
	public static string[] listOfObject = new string[] {"Labyrints", "Trees", "Cryslals", "Plants", "Villages", "Houses", "Rocks", "Caves", "Borders", "Spawns"};
	
	public float [,] mass = new float [1, 1];

	/// <summary>
	/// World extent in x, height and z; it sizes the terrain, the border lines and every random
	/// placement range.
	/// </summary>
	private Vector3 _terrainSize = new Vector3(1000,500,1000); 
    
	void Start () {
		if(isGenerateNew)
		{
			// Cleared before building so the flag reads false on this instance afterwards.
			isGenerateNew = false;
			GameObject allLevels = new GameObject("Location");
			terrainData.size = _terrainSize;

			GameObject groupTrees = new GameObject("groupTrees");
			GameObject groupBorders = new GameObject("groupBorders");
			GameObject groupRocksAndCaves = new GameObject("groupRocksAndCaves");
			GameObject groupBuildings = new GameObject("groupBuildings");
			groupTrees.transform.parent = allLevels.transform;
			groupBorders.transform.parent = allLevels.transform;
			groupRocksAndCaves.transform.parent = allLevels.transform;
			groupBuildings.transform.parent = allLevels.transform;
			//SPAWN LEVEL BORDERS
			for(float k = 0; k <= _terrainSize.x; k+=_terrainSize.x)
			{
				for(int j = 0; j < _terrainSize.z; j+=radiusBorders)
				{
					Vector3 randomPosition = new Vector3(k, 0, j);
					Instan = Instantiate(Borders[Random.Range(0, Borders.Length)], randomPosition, Quaternion.Euler(0, Random.Range(-20, 20), 0));
					Instan.transform.parent = groupBorders.transform;
				}
			}
			
			// Same two lines with x and z swapped, covering the south and north edges, each piece
			// turned 270 to 299 degrees.
			for(float k = 0; k <= _terrainSize.x; k+=_terrainSize.x)
			{
				for(int j = 0; j < _terrainSize.z; j+=radiusBorders)
				{
					Vector3 randomPosition = new Vector3(j, 0, k);
					Instan = Instantiate(Borders[Random.Range(0, Borders.Length)], randomPosition, Quaternion.Euler(0, Random.Range(270, 300), 0));
					Instan.transform.parent = groupBorders.transform;
				}
			}
			//SPAWN LABYRINTS
			for (int i = 0; i < maxLabyrints; i++) 
			{
				// Inset by both radii: with radiusBorders 30 and radiusLabyrints 120, the centre
				// falls in 150..850 on each axis, keeping the clearance sphere inside the border
				// lines.
				Vector3 randomPosition = new Vector3(Random.Range(0+radiusBorders+radiusLabyrints, _terrainSize.x-radiusBorders-radiusLabyrints), 0, Random.Range(0+radiusLabyrints+radiusBorders, _terrainSize.z-radiusBorders-radiusLabyrints));
				if(!Physics.CheckSphere(randomPosition, radiusLabyrints))
				{
					Instan = Instantiate(Labyrints[Random.Range(0, Labyrints.Length)], randomPosition, Quaternion.Euler(0, Random.Range(0, 360), 0));
					Instan.transform.parent = groupRocksAndCaves.transform;
				}
			}
			//SPAWN ROCKS
			
			for (int i = 0; i < maxRocks; i++) 
			{
				Vector3 randomPosition = new Vector3(Random.Range(0+radiusBorders+radiusRocks, _terrainSize.x-radiusBorders-radiusRocks), 0, Random.Range(0+radiusRocks+radiusBorders, _terrainSize.z-radiusBorders-radiusRocks));
				if(!Physics.CheckSphere(randomPosition, radiusRocks))
				{
					// Rocks alone get a random tilt of 0 to 29 degrees on x and z as well as a
					// free yaw.
					Instan = Instantiate(Rocks[Random.Range(0, Rocks.Length)], randomPosition, Quaternion.Euler(Random.Range(0, 30), Random.Range(0, 360), Random.Range(0, 30)));
					Instan.transform.parent = groupRocksAndCaves.transform;
				}
			}
			//SPAWN CAVES
			for (int i = 0; i < maxCaves; i++) 
			{
				Vector3 randomPosition = new Vector3(Random.Range(0+radiusBorders+radiusCaves, _terrainSize.x-radiusBorders-radiusCaves), 0, Random.Range(0+radiusCaves+radiusBorders, _terrainSize.z-radiusBorders-radiusCaves));
				if(!Physics.CheckSphere(randomPosition, radiusCaves))
				{
					Instan = Instantiate(Caves[Random.Range(0, Caves.Length)], randomPosition, Quaternion.Euler(0, Random.Range(0, 360), 0));
					Instan.transform.parent = groupRocksAndCaves.transform;
				}
			}
			
			//SPAWN  SPAWNS
			for (int i = 0; i < maxSpawn; i++) 
			{
				Vector3 randomPosition = new Vector3(Random.Range(0+radiusBorders+radiusSpawn, _terrainSize.x-radiusBorders-radiusSpawn), 0, Random.Range(0+radiusSpawn+radiusBorders, _terrainSize.z-radiusBorders-radiusSpawn));
				if(!Physics.CheckSphere(randomPosition, radiusSpawn))
				{
					
					Instan = Instantiate(Spawns[Random.Range(0, Spawns.Length)], randomPosition, Quaternion.Euler(0, Random.Range(0, 360), 0));
					// The generator moves itself to 2 units above the chosen spawn point.
					transform.position = Instan.transform.position;
					transform.position += Vector3.up*2;
					Instan.transform.parent = groupBuildings.transform;
				}
			}
			
			//SPAWN HOUSES
			for (int i = 0; i < maxHouses; i++) 
			{
				Vector3 randomPosition = new Vector3(Random.Range(0+radiusHouses+radiusBorders, _terrainSize.x-radiusBorders-radiusHouses), 0, Random.Range(0+radiusBorders+radiusHouses, _terrainSize.z-radiusBorders-radiusHouses));
				if(!Physics.CheckSphere(randomPosition, radiusHouses))
				{
					Instan = Instantiate(Houses[Random.Range(0, Houses.Length)], randomPosition, Quaternion.Euler(0, Random.Range(0, 360), 0));
					Instan.transform.parent = groupBuildings.transform;
				}
			}
			
			
			//SPAWN VILLAGES
			for (int i = 0; i < maxVilages; i++) 
			{
				Vector3 randomPosition = new Vector3(Random.Range(0+radiusVilages+radiusBorders, _terrainSize.x-radiusBorders-radiusVilages), 0, Random.Range(0+radiusBorders+radiusVilages, _terrainSize.z-radiusBorders-radiusVilages));
				if(!Physics.CheckSphere(randomPosition, radiusVilages))
				{
					Instan = Instantiate(Vilages[Random.Range(0, Vilages.Length)], randomPosition, Quaternion.Euler(0, Random.Range(0, 360), 0));
					Instan.transform.parent = groupBuildings.transform;
				}
			}
			//SPAWN TREES
			for (int i = 0; i < maxTrees; i++) 
			{
				// Small props use the full area with no inset, so they can land right on the
				// border lines.
				Vector3 randomPosition = new Vector3(Random.Range(0, _terrainSize.x), 0, Random.Range(0, _terrainSize.z));
				if(!Physics.CheckSphere(randomPosition, radiusTrees))
				{
					// Integer Random.Range excludes its maximum, so tilts run from -10 to 9
					// degrees on each axis.
					Instan = Instantiate(Trees[Random.Range(0, Trees.Length)], randomPosition, Quaternion.Euler(Random.Range(-10, 10), Random.Range(-10, 10), Random.Range(-10, 10)));
					// Only the height is stretched, by a factor of 0.75 to 1.5.
					Instan.transform.localScale = new Vector3(1, Random.Range(0.75f, 1.5f), 1);
					Instan.transform.parent = groupTrees.transform;
				}
			}
			//SPAWN CRYSTALS
			for (int i = 0; i < maxCryslals; i++) 
			{
				Vector3 randomPosition = new Vector3(Random.Range(0, _terrainSize.x), 0, Random.Range(0, _terrainSize.z));
				if(!Physics.CheckSphere(randomPosition, radiusCryslals))
				{
					Instan = Instantiate(Cryslals[Random.Range(0, Cryslals.Length)], randomPosition, Quaternion.Euler(Random.Range(-10, 10), Random.Range(-10, 10), Random.Range(-10, 10)));
					Instan.transform.parent = groupTrees.transform;
				}
			}
			//SPAWN PLANTS
			for (int i = 0; i < maxPlants; i++) 
			{
				Vector3 randomPosition = new Vector3(Random.Range(0, _terrainSize.x), 0, Random.Range(0, _terrainSize.z));
				if(!Physics.CheckSphere(randomPosition, radiusPlants))
				{
					Instan = Instantiate(Plants[Random.Range(0, Plants.Length)], randomPosition, Quaternion.Euler(Random.Range(-10, 10), Random.Range(-10, 10), Random.Range(-10, 10)));
					Instan.transform.localScale = new Vector3(1, Random.Range(0.75f, 1.5f), 1);
					Instan.transform.parent = groupTrees.transform;
				}
			}

			// Built after all props, from terrainData resized above to 1000 by 500 by 1000.
			var go = Terrain.CreateTerrainGameObject(terrainData);
			go.transform.parent = allLevels.transform;
		}
		else
		{
			// Reload path: the stored location prefab is instantiated, and this object is placed
			// at (500, 1, 500), the centre of the default area.
			Object.Instantiate(Resources.Load("location"));
			transform.position = new Vector3(500,1,500);
		}
	}
	
	void Update () 
	{
	
	}
}

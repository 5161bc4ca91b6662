/*
 * Keeps a patch of ground under the player. GenerateGround lays a square grid of pooled block
 * copies, merges their meshes into one mesh with a box collider on the Ground object, and hides
 * the blocks. Update measures the player's offset from the ground centre each frame. LateUpdate
 * then shifts the whole patch one block step along x or z once that offset passes radiusBlocks, so
 * the patch follows the player without being rebuilt.
 */
using UnityEngine;
using QuickPool;

public class GroundGeneration : MonoBehaviour
{
		GameObject groupGround;
		public Transform player;				//объект игрока
		public Vector3 c_groundPosition;			//текущая позиция земляного блока
		public Vector3 deltaPosition;			//на сколько переместился игрок относительно ГЕНЕРИРУЕМОГО объекта
		public int space;
		
		GameObject Instan;

		GameObject[] tempInstan;
		public GameObject GroundBlocks;			//Блоки,из которых мы будем состоять
		public int radiusBlocks; 			//size needed by grid spacing and player
		
		/////Combine
		private MeshFilter[] meshFilters;
		private MeshRenderer meshRenderer;
		public Material _material;
	
		private int size;
		void Start ()
		{
				groupGround = new GameObject("Ground");
				if(player==null)
				 player = GameObject.FindGameObjectWithTag("Player").transform;
				 
		}
		void Update()
		{
			deltaPosition = player.position - c_groundPosition;
		}
		public void GenerateGround()
	 	{
			// Patch width by quality level: 0 gives 100, 2 gives 200, 5 gives 300, and any other
			// level gives 100.
			switch(QualitySettings.GetQualityLevel())
			{
				case 0:
				size = 100;
				break;
				
				case 2:
				size = 200;
				break;
				
				case 5:
				size = 300;
				break;
				
				default:
				size = 100;
				break;
			}
			
			ObjectsPool.DespawnAll();
			// Rows run from radiusBlocks - size/2 up to size/2. With size 100 and radiusBlocks 10,
			// that is -40..50, ten blocks per axis and 100 in all.
			for (int i = radiusBlocks - size/2; i <= size/2; i += radiusBlocks) 
			{
					for (int j = radiusBlocks - size/2; j <= size/2; j += radiusBlocks) 
					{
							Vector3 randomPosition = new Vector3(i, 0, j);
							Instan = ObjectsPool.Spawn (GroundBlocks, randomPosition, Quaternion.identity);
							// The first block's material is reused for the merged mesh when none
							// is assigned.
							if(_material == null)
							_material = Instan.GetComponent<Renderer>().material;
							Instan.transform.parent = groupGround.transform;
					}
			}
			
			
			 //Находим все MeshFilter в дочерних объектах (включаем himself)
			 meshFilters = groupGround.GetComponentsInChildren<MeshFilter>();
 
			 //Используем массив объектов CombineInstance, чтобы комбинировать меши
			 CombineInstance[] combine = new CombineInstance[meshFilters.Length];
 
			 //Пробегаемся по массиву и заносим в него меши и их матрицы трансформации
			 for (int i = 0; i < meshFilters.Length; i++)
			 {
				 combine[i].mesh = meshFilters[i].sharedMesh;
				 // localToWorldMatrix bakes each block's position into the merged vertices.
				 combine[i].transform = meshFilters[i].transform.localToWorldMatrix;
				 // Blocks are deactivated so that only the merged mesh is drawn.
				 meshFilters[i].gameObject.SetActive(false);
			 }
 
			 //добавляем компоненты MeshFilter, MeshRenderer и встраиваем в него Только что объединенную.
			 groupGround.AddComponent<MeshFilter>();
			 groupGround.AddComponent<MeshRenderer>();
			 meshRenderer = groupGround.GetComponent<MeshRenderer>();
			 meshRenderer.material = _material;
			 groupGround.transform.GetComponent<MeshFilter>().mesh = new Mesh();
			 groupGround.transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
			 groupGround.AddComponent<BoxCollider>();
			 groupGround.SetActive(true);
			 Debug.Log("Генерация земли завершена");
	}
    public Vector3 SetGroundPosition(Vector3 vector)
    {
    	groupGround.transform.position = vector;
		c_groundPosition = vector;
		return vector;
	}
	public void LateUpdate()
	{
		
	
		// With radiusBlocks 10, a player 12 units back in z moves the patch 10 units back. Since
		// that step equals the grid spacing, the ground looks unchanged.
		if(deltaPosition.z < -radiusBlocks)
		{	
			c_groundPosition = SetGroundPosition(groupGround.transform.position - Vector3.forward*radiusBlocks);
			
		}
		
		if(deltaPosition.z > radiusBlocks)
		{
			c_groundPosition = SetGroundPosition(groupGround.transform.position + Vector3.forward*radiusBlocks);
			
		}
		
		if(deltaPosition.x > radiusBlocks)
		{
			c_groundPosition = SetGroundPosition(groupGround.transform.position + Vector3.right*radiusBlocks);
			
		}
		
		if(deltaPosition.x < -radiusBlocks)
		{
			c_groundPosition = SetGroundPosition(groupGround.transform.position - Vector3.right*radiusBlocks);
			
		}
		
	}

}

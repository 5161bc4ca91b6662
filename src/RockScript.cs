/*
 * Rock hit points: Mined subtracts damage, and at 0 or below the rock drops one or two dropPrefab
 * copies nearby, or a cube above it when none is set, then destroys itself.
 */
using UnityEngine;

public class RockScript : MonoBehaviour {
	public bool isDroped = false;
	public float curHP=50f;
	public GameObject dropPrefab;

	
	public void Mined (float damage) {
		curHP -= damage;
		
		
		if (curHP <= 0f && !isDroped) {
			isDroped = true;
			if (dropPrefab==null) {
				
				dropPrefab = GameObject.CreatePrimitive(PrimitiveType.Cube);
				
				dropPrefab.transform.position=this.transform.position +Vector3.up;

			}else{

				for (int i=0;i<(UnityEngine.Random.Range(1, 3));i++){
					
					Instantiate(dropPrefab, this.transform.position + UnityEngine.Random.insideUnitSphere*0.5f, Quaternion.identity);
				}
				

			}
			
			Destroy(this.gameObject);
		}
	}
}

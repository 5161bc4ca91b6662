/*
 * Holds at most one equipped item: the Equip methods spawn a copy of the given prefab at this
 * transform and parent it here, ignoring calls while one is held, and the UnEquip methods destroy
 * it and clear the flag.
 */
using UnityEngine;

public class InitWeapon : MonoBehaviour {


	GameObject itemEquiped;
	bool isItemEquiped;
	string tagWeapon;


	// Use this for initialization
	void Start () {
	
	}
	

	
	public void EquipWeapon(GameObject weapon){

		if (!isItemEquiped) {

			isItemEquiped=true;
			itemEquiped = Instantiate (weapon, this.transform.position, this.transform.rotation);
			itemEquiped.transform.parent=this.transform;

		}
	}

	public void EquipTorch(GameObject torch){
		
		if (!isItemEquiped) {
			
			isItemEquiped=true;
			itemEquiped = Instantiate (torch, this.transform.position, this.transform.rotation);
			itemEquiped.transform.parent=this.transform;
			
		}
	}


	public void UnEquipWeapon(){

			Destroy (itemEquiped.gameObject);
			isItemEquiped=false;
		
		}

	public void UnEquipTorch(){
		
		Destroy (itemEquiped.gameObject);
		isItemEquiped=false;
		
	}

}

/*
 * Handles the player's attack: AttackButtonClick enforces a cooldown, plays sound and animation,
 * then starts a coroutine that raycasts 3 units from the camera and, by the hit TypeHolder's name,
 * damages a tree, bush, rock, creep or ghost. Each hit also wears the equipped item through the
 * equip system, doubled when a tree or rock is hit with anything but the matching tool.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (PlayerEquipSystemBark))]
public class PlayerAttack : MonoBehaviour {
	
	
	public SoundSystem soundSystem;
	public GameObject Camera;
	public float creepDamage = 4f;
	public float rockDamage = 4f;
	public float treeDamage = 4f;
	public float attackRate = 0.5f;
	public float timer;
	public int disDurability = 5;
	int disDurabilityMultiplyer;
	public Color userColor;
	PlayerEquipSystemBark equipSystem;
	TestSoldierAttack anim;


	// Use this for initialization
	void Start () {
		equipSystem = GetComponent<PlayerEquipSystemBark>();
		Camera = GameObject.FindGameObjectWithTag("MainCamera");
	}

	void ChopTree(TypeHolder th){
		Debug.Log(th.transform.gameObject);
		th.gameObject.GetComponent<TreesScript>().Chopped(treeDamage);
		// Hitting with an item other than an Axe costs double durability, so 5 becomes 10; with no
		// item the base amount is used.
		if (equipSystem.weaponEquiped!=null	) {

				if(equipSystem.weaponEquiped.GetComponent<DB_Item>().nameRes!="Axe"){
					disDurabilityMultiplyer=2;
				}
				else{disDurabilityMultiplyer=1;}

			}
		else{disDurabilityMultiplyer=1;}
		equipSystem.desDurability(disDurability*disDurabilityMultiplyer);
	}

	void getRock (TypeHolder th){
		Debug.Log(th.transform.gameObject);
		th.gameObject.GetComponent<RockScript>().Mined(rockDamage);

		if (equipSystem.weaponEquiped!=null) {
			
			if(equipSystem.weaponEquiped.GetComponent<DB_Item>().nameRes!="PickAxe"){
				disDurabilityMultiplyer=2;
			}
			else{disDurabilityMultiplyer=1;}
			
		}
		else{disDurabilityMultiplyer=1;}
		equipSystem.desDurability(disDurability*disDurabilityMultiplyer);

	}

	void HitCreep(TypeHolder th){
		Debug.Log(th.gameObject);

		// Each creep type keeps its health in its own field, so every known component present is
		// checked and damaged.
		if (th.transform.GetComponent<AnimatorWarrior>() != null) {
			th.transform.GetComponent<AnimatorWarrior>().creepHP-=creepDamage;
		}
		if (th.transform.GetComponent<AnimatorMage>() != null) {
			th.transform.GetComponent<AnimatorMage>().creepCurHP-=creepDamage;
		}
		if (th.transform.GetComponent<AnimatorChicken>() != null) {
			th.transform.GetComponent<AnimatorChicken>().creepCurHP-=creepDamage;
		}
		if (th.transform.GetComponent<AnimatorSheep>() != null) {
			th.transform.GetComponent<AnimatorSheep>().creepCurHP-=creepDamage;
		}
		disDurabilityMultiplyer=1;
		equipSystem.desDurability(disDurability*disDurabilityMultiplyer);
	}

	void HitGhost(TypeHolder th){
		Debug.Log(th.gameObject);
		th.transform.GetComponent<AnimatorGhost>().currentHeath-=creepDamage;
		disDurabilityMultiplyer=1;
		equipSystem.desDurability(disDurability*disDurabilityMultiplyer);
	}




	IEnumerator Wait(float waitTime){
		
		// The fixed 0.25 second delay lets the swing play before the hit is tested; waitTime only
		// sets how long the target shows userColor.
		yield return new WaitForSeconds(0.25f);
		RaycastHit hit;

	
		if (Physics.Raycast (Camera.transform.position, Camera.transform.forward, out hit, 3f)) {

			TypeHolder th = hit.transform.GetComponentInParent<TypeHolder>();

			if(th!=null){
				switch (th.nameObject){
					case ("Tree"):

						// For trees and rocks the tinted renderer is on the first child, while for
						// bushes it is on the holder itself.
						th.transform.GetChild(0).GetComponent<Renderer>().material.color=userColor;
						yield return new WaitForSeconds(waitTime);
						th.transform.GetChild(0).GetComponent<Renderer>().material.color=Color.white;

						ChopTree(th);
					break;
					case ("Creep"):
					
						HitCreep(th);
						break;
					    case ("Ghost"):
					
						HitGhost(th);
						break;
					  case ("Bush"):
						th.GetComponent<Renderer>().material.color=userColor;
						yield return new WaitForSeconds(waitTime);
						th.GetComponent<Renderer>().material.color=Color.white;
						
						ChopTree(th);
						break;
					case ("littleRock"):
						th.transform.GetChild(0).GetComponent<Renderer>().material.color=userColor;
						yield return new WaitForSeconds(waitTime);
						th.transform.GetChild(0).GetComponent<Renderer>().material.color=Color.white;
						getRock(th);
					break;
				}

		
			}
		
		}
		
	}
	
	public void AttackButtonClick(){

	
		// timer holds the earliest time of the next attack; with attackRate 0.5 a click at 10.0 s
		// blocks further clicks until after 10.5 s.
		if (Time.time>timer) {

			soundSystem.playPlayerAttackSound();


			timer = Time.time + attackRate;
			
			// The animation component is looked up on the first attack and cached for later ones.
			if(anim==null){
				anim = GetComponent<TestSoldierAttack>();
				
			}
			anim.Attack();
			StartCoroutine(Wait(0.1f));
		}
		
	}

}

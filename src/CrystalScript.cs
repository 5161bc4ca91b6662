/*
 * A spinning pickup that rotates by x_axis, y_axis and z_axis degrees per second. A Player-tagged
 * trigger contact plays takeCrystalSound, adds one to that player's crystalValue, and destroys the
 * crystal 0.2 seconds later.
 */
using UnityEngine;

public class CrystalScript : MonoBehaviour {

    [SerializeField]
    public int x_axis = 0, y_axis = 0, z_axis = 0;
	
	public Transform _transform;

    private float timeDelta;
	
	public AudioClip takeCrystalSound;
	
	void Awake()
	{
		_transform = transform; //инициализация позиции однократно
	}

    void OnTriggerEnter(Collider _collider)
    {
    	Debug.Log(" Crystal " + _collider.tag);
    	if(_collider.tag == "Player")
    	{
     		GetComponent<AudioSource>().clip = takeCrystalSound;
    		GetComponent<AudioSource>().Play();
    		
			_collider.GetComponent<PlayerStats>().crystalValue++;
			Destroy(gameObject, 0.2f);
		}
	}
    
    
    void Update()
    {
    	if(_transform == null)
    	_transform = transform;
        timeDelta = Time.deltaTime;
        _transform.Rotate(x_axis * timeDelta, y_axis * timeDelta, z_axis * timeDelta);
    }

}

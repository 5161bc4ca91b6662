using UnityEngine;

public class DeathSheepScript : StateMachineBehaviour {

    public GameObject dropPrefab;
    public bool isDroped = false;
    void OnStateEnter(Animator _animator)
    {

    }
    void OnStateUpdate(Animator _animator)
    {
        _animator.SetInteger("state", 6);
        _animator.GetComponentInParent<CharacterController>().enabled = false;
        if (!isDroped)
        {
            if (dropPrefab == null)
            {
                dropPrefab = Instantiate(_animator.GetComponentInParent<AnimatorSheep>().prefabInit) as GameObject;
            }

            dropPrefab.transform.position = _animator.GetComponentInParent<AnimatorSheep>().gameObject.transform.position;
            isDroped = true;
        }
    }
}

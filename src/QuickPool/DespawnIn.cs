/*
 * Hands its object back to the pool time seconds after OnSpawn starts the countdown, using the
 * pool's Despawn extension.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace QuickPool
{
    public class DespawnIn : MonoBehaviour
    {
        public float time;
        public void OnSpawn()
        {
            StartCoroutine("Destroy");
        }
        IEnumerator Destroy()
        {
            yield return new WaitForSeconds(time);
            gameObject.Despawn();
            
        }
    }
}

/*
 * Caches a pointer-event object bound to the scene's EventSystem, and the world camera of the
 * parent Canvas, for subclasses.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CnControls
{
    public class BaseInputHelper : MonoBehaviour
    {
	    protected PointerEventData PointerEventDataCache;
        protected Camera UiRootCamera;
        /// <summary>
        /// -1 means no finger is tracked.
        /// </summary>
        protected int LastFingerId = -1;


        protected virtual void Awake()
        {
            PointerEventDataCache = new PointerEventData(FindObjectOfType<EventSystem>());
            UiRootCamera = GetComponentInParent<Canvas>().worldCamera;
        }
    }
}

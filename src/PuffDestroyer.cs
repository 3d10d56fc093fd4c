/*
 * Destroys this object's parent, and this object with it, when DestroyPuff is called.
 */
using UnityEngine;

public class PuffDestroyer : MonoBehaviour {

    public void DestroyPuff () {
        Destroy(transform.parent.gameObject);
    }
}

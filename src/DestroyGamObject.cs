/*
 * Destroys this object's parent, and this object with it, when DestroyParent is called.
 */
using UnityEngine;

public class DestroyGamObject : MonoBehaviour {

    public void DestroyParent () {
        Destroy(this.transform.parent.gameObject);
    }
}

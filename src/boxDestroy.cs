/*
 * Replaces its object with the explosion prefab on the Update after its trigger touches a collider
 * tagged Terrain. The trigger callback only sets a flag.
 */
using UnityEngine;

[System.Serializable]
public class boxDestroy : MonoBehaviour {
	private float timedestroy;
	private bool destroy;
	public GameObject explosion;
	public boxDestroy (){
		timedestroy = 3;
	}
	
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
		if (destroy) {
			Instantiate(explosion, transform.position, transform.rotation);
			Destroy(this.gameObject);
		}
	}
	
	public virtual void  OnTriggerEnter ( Collider other  ){
		if (other.tag == "Terrain") {
			destroy = true;
		}
	}
	
	public virtual void Main (){
	}
}

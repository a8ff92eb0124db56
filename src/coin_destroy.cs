/*
 * Any collider entering the trigger, whatever its tag, sets a flag. The next Update then spawns
 * the explosion, plays collectDestroy at the object's position and destroys the object.
 */
using UnityEngine;

[System.Serializable]
public class coin_destroy : MonoBehaviour {
	private bool destroy;
	public GameObject explosion;
	public AudioClip collectDestroy;
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
		if (destroy) {
			Instantiate(explosion, transform.position, transform.rotation);
			AudioSource.PlayClipAtPoint(collectDestroy, GetComponent<Collider>().transform.position);
			Destroy(this.gameObject);
		}
	}
	
	public virtual void  OnTriggerEnter ( Collider other  ){
		destroy = true;
	}
	
	public virtual void Main (){
	}
}

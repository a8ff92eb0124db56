/*
 * Removes its object after it collides with a Player-tagged object. The collision callback only
 * sets a flag, and the next Update spawns the explosion, plays the clip at the object's position
 * and destroys it.
 */
using UnityEngine;

[System.Serializable]
public class DestroyZombie : MonoBehaviour {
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
	
	public virtual void  OnCollisionEnter ( Collision MyCollision  ){
		if(MyCollision.gameObject.tag == "Player"){
			destroy = true;
		}
	}
	
	public virtual void Main (){
	}
}

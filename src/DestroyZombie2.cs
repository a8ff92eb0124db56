/*
 * Removes its object after it collides with a Player-tagged object. The collision only raises a
 * flag, and the following Update creates the explosion, plays collectDestroy at the object and
 * destroys the object.
 */
using UnityEngine;

[System.Serializable]
public class DestroyZombie2 : MonoBehaviour {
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

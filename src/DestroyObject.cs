/*
 * Spins its object about the vertical axis at 50 degrees per second. A collision with a
 * Player-tagged object only sets a flag, so the next Update spawns the explosion, plays
 * collectDestroy there and destroys the object.
 */
using UnityEngine;

[System.Serializable]
public class DestroyObject : MonoBehaviour {
	private bool destroy;
	public GameObject explosion;
	public AudioClip collectDestroy;
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
		transform.Rotate(new Vector3(0, 1, 0), 50 * Time.deltaTime);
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

/*
 * Keeps the player's life and coin counts in two Text labels and a Scrollbar, and changes them as
 * this trigger meets objects tagged enemy, Object or Coin. Once life falls to life_over or below,
 * it shows the game-over screen and destroys the listed objects.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LifeObject : MonoBehaviour {
	public int life_over;
	public int life;
	public GameObject life_object;
	private Text LifeText;
	public Scrollbar hp;
	public float hp_life;
	public int coin_finish;
	public int coin;
	public GameObject coin_object;
	private Text CoinText;
	private float timedestroy;
	public GameObject Timer;
	public GameObject GameOver;
	public GameObject[] HideObject;
	public LifeObject (){
		life = 2;
		hp_life = 100;
		timedestroy = 3;
	}
	
	public virtual void  Start (){
		LifeText = (Text) life_object.GetComponent(typeof(Text));
		LifeText.text = life.ToString();
		CoinText = (Text) coin_object.GetComponent(typeof(Text));
		CoinText.text = coin.ToString();
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  OnTriggerEnter ( Collider other  ){
		if (other.tag == "enemy") {
			life -= 10;
			LifeText.text = life.ToString();
			// Scrollbar size runs from 0 to 1, so a life of 50 fills half the bar.
			hp.size = life / 100f;
		}
		if (other.tag == "Object") {
			life += 10;
			LifeText.text = life.ToString();
			hp.size = life / 100f;
		}
		if (other.tag == "Coin") {
			coin ++;
			CoinText.text = coin.ToString();
		}
		// Checked after every trigger, coin ones included, so the game-over steps repeat for as
		// long as life stays at or below life_over.
		if (life <= life_over) {
			Debug.Log("GameOver");
			GameOver.SetActive(true);
			for (int index = 0; index < HideObject.Length; index++) {
				Destroy(HideObject[index].gameObject);
			}
		}
	}
	
	public virtual void Main (){
	}
}

/*
 * Ends a run when the Player first enters this trigger. It zeroes WheelScriptAndroid.vertical_dir,
 * stops the timer, and compares the timer's text with a best time stored in PlayerPrefs under
 * SaveString. It then shows both times, opens the finish popup and destroys the listed objects.
 * After that, if ActiveAdmob is set, Update counts admobCountdownTime down and activates the admob
 * object once.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class FinishLineScript : MonoBehaviour {
	public GameObject Timer;
	public GameObject FinishPopup;
	public Text PlayerTimeText;
	public Text HighTimeText;
	public TimerScript ts;
	private bool isEnter;
	public GameObject[] HideObject;
	public string SaveString;
	public float admobCountdownTime;
	public bool ActiveAdmob;
	public GameObject admob;
	
	public virtual void  Start (){
		isEnter = false;
	}
	
	public virtual void  Update (){
		if (ActiveAdmob && isEnter) {
			if (admobCountdownTime > 0) {
				admobCountdownTime -= Time.deltaTime;
			}
			else{
				ActiveAdmob = false;
				admob.SetActive(true);
			}
		}
	}
	
	public virtual void  OnTriggerEnter ( Collider other  ){
		// isEnter keeps the finish steps to a single run.
		if (other.tag == "Player" && !isEnter) {
			WheelScriptAndroid.vertical_dir = 0;
			isEnter = true;
			Timer.SendMessage("StopTimer");
			// The default is 100000 hundredths, which is 16:40, so a first finish under that time
			// becomes the record.
			int SaveTime  = PlayerPrefs.GetInt(SaveString, 100000);
			PlayerTimeText.text = ts.GetTimeString();
			string[] timeParts  = PlayerTimeText.text.Split(':');
			// Turns "mm:ss:hh" into hundredths, for example "01:23:45" gives (1*60+23)*100+45 =
			// 8345.
			int playerTime  = ((System.Int32.Parse(timeParts[0]) * 60) + System.Int32.Parse(timeParts[1])) * 100 + System.Int32.Parse(timeParts[2]);
			if (SaveTime > playerTime) {
				PlayerPrefs.SetInt(SaveString, playerTime);
				SaveTime = playerTime; 
			}
			string timeStr  = null;
			int totalSeconds  = SaveTime/ 100;
			int min  = totalSeconds/ 60;
			int sec  = totalSeconds- min * 60;
			int mils  = SaveTime% 100;
			Debug.Log(min + " " + sec + " " + mils);
			if (min < 10) {
				timeStr = "0" + min;
			}
			else{
				timeStr = "" + min;
			}
			if (sec < 10) {
				timeStr += ":0" + sec;
			}
			else{
				timeStr += ":" + sec;
			}
			if (mils < 10) {
				timeStr += ":0" + mils;
			}
			else{
				timeStr += ":" + mils;
			}
			HighTimeText.text = timeStr;
			FinishPopup.SetActive(true);
			Debug.Log(HideObject.Length + " d ddddddddddddddddddd");
			for (int index = 0; index < HideObject.Length; index++) {
				Destroy(HideObject[index].gameObject);
			}
		}
	}
	
	public virtual void Main (){
	}
}

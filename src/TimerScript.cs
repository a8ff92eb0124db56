/*
 * Runs a stopwatch from the start, adding each frame's deltaTime and writing the elapsed time as
 * zero-padded mm:ss:hh into the Text on Timer. StopTimer freezes it, and GetTimeString returns the
 * last text written, which is null before the first Update.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TimerScript : MonoBehaviour {
	private float counter;
	public GameObject Timer;
	private Text TimerText;
	private int totalSeconds;
	private int sec;
	private int min;
	private int milsec;
	private string timeStr;
	private bool stop;
	private string TimeString;
	public virtual void  Start (){
		TimerText = (Text)Timer.GetComponent(typeof(Text));
		stop = false;
	}
	
	public virtual void  Update (){
		if (!stop) {
			// counter is in seconds. For example, 83.456 gives totalSeconds 83, min 1, sec 23 and
			// milsec 45, shown as "01:23:45".
			counter += Time.deltaTime;
			totalSeconds = (int)counter;
			min = (int)(counter / 60);
			sec = totalSeconds- min * 60;
			// Truncated to hundredths of a second.
			milsec = (int)((counter - totalSeconds) * 100);
			// Minutes have no cap, so past 99 the first field grows beyond two digits.
			if (min < 10) {
				TimerText.text = "0" + min;
			}
			else{
				TimerText.text = "" + min;
			}
			if (sec < 10) {
				TimerText.text += ":0" + sec;
			}
			else{
				TimerText.text += ":" + sec;
			}
			if (milsec < 10) {
				TimerText.text += ":0" + milsec;
			}
			else{
				TimerText.text += ":" + milsec;
			}
			TimeString = TimerText.text;
		}
	}
	
	public virtual void  StopTimer (){
		stop = true;
	}
	
	public virtual string  GetTimeString (){
		return TimeString;
	}
	
	public virtual void Main (){
	}
}

using UnityEngine;

[System.Serializable]
public class WheelScriptAndroid : MonoBehaviour {
	// The car's forward drive; the finish line sets it to 0 to stop the car.
	public static float vertical_dir;
}

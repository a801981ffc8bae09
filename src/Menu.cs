using UnityEngine;

/// <summary>
/// Static flags: every test must reset both, as JobTests' constructor does.
/// </summary>
public class Menu : MonoBehaviour {
	
	public static bool tiltacik;	//Menude secilen kontrol tipi: tilt
	public static bool steeracik;	//Menude secilen kontrol tipi: direksiyon
}

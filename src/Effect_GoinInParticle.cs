/*
 * On spawn, plays its sound with a pitch that rises with the combo count. When gainPower exceeds
 * 5, it also triggers a shake whose size grows with power.
 */
using UnityEngine;

public class Effect_GoinInParticle : MonoBehaviour {

    private Effect_Camera_Vibrationlobal Vib;

    // Use this for initialization
    void Start () {
	    if(audio.enabled)
        {
            // Pitch is 1 plus 0.1 per combo, clamped to 1 to 3. A combo of 5 gives 1.5, and 20 or
            // more gives 3.
            audio.pitch = GamePlayer.main.gainComb * 0.1f + 1;
            audio.pitch = Mathf.Clamp(audio.pitch, 1, 3);
            audio.Play();

            if (GamePlayer.main.gainPower > 5.0f)
            {
                Vib = gameObject.GetComponent<Effect_Camera_Vibrationlobal>();
                // Size is capped at 1. Power 6 gives 0.7, and 7.5 or more gives 1.
                Vib.Size = Mathf.Min((GamePlayer.main.gainPower - 5.0f) * 0.2f + 0.5f, 1);
                Vib.Vibrationloval();
            }
        }
	}
}

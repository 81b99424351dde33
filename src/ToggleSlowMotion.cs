/*
 * Each time this component is enabled, it toggles slowMo's slow motion.
 */
using UnityEngine;

public class ToggleSlowMotion : MonoBehaviour {
	public CinematicSlowMo slowMo;
	bool firtsPlay;
	
	void OnEnable () {
		slowMo.ToggleSlowMo();
	}
}

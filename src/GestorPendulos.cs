/*
 * Shared switch that the lever sets and the pendulums read to start swinging.
 */
using UnityEngine;

public class GestorPendulos : MonoBehaviour {

	public bool activarMecanismo;
}

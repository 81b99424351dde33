/*
 * Base for map events: each keeps a state, a type string and a trigger box, and implements five
 * hooks.
 */
using UnityEngine;

public abstract class GestorEventos : MonoBehaviour
{
	public int estadoEvento;
	public string tipoEvento;

	public BoxCollider disparadorEvento;

	void Start()
	{
	}

	public abstract void activarEvento();

	public abstract void verificarEvento();

	public abstract void terminarEvento();

	public abstract void armandoEventoId(int num1, int num2, int num3);

	public abstract void interaccionProyectil();
}

/*
 * Restores a gate's raised position on map load. When the saved state is 1, the gate's local y is
 * set to 8.1 and its x and z stay as they are.
 */
using UnityEngine;
public class EventoRejaGpasillo : GestorEventos {

	public Transform reja;

	public int[] temporalIdEvento = new int[3];


	public override void activarEvento ()
	{

	}

	public override void verificarEvento ()
	{
		if (this.estadoEvento == 1)
		{	
			reja.localPosition = new Vector3(reja.localPosition.x,8.1f,reja.localPosition.z);
		}
	}

	public override void terminarEvento ()
	{

	}

	public override void armandoEventoId (int num1, int num2, int num3)
	{
		temporalIdEvento[0] = num1;
		temporalIdEvento[1] = num2;
		temporalIdEvento[2] = num3;
	}

	public override void interaccionProyectil ()
	{

	}
}

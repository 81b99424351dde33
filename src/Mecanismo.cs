/*
 * Base for interactive mechanisms: a shared cooldown flag and one abstract action.
 */
using UnityEngine;

public abstract class Mecanismo : MonoBehaviour
{
    public bool cdAccion;
    public abstract void accionMecanismo();
}

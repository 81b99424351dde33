/*
 * Sets up a map scene from saved progress. On Start it finds the tagged player, wires its
 * components, and places it at the start pose or at the door it came through. It then restores
 * each scene object's state from ControlPersistencia.datosMapas[idMapa, category, index], with
 * categories 0 doors, 1 items, 2 puzzles, 3 events and 4 enemies. The remaining methods lock and
 * unlock the player around puzzles and doors, reset everything on game over, and may spawn a boss.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GestorEscena : MonoBehaviour
{
    public int idMapa;
    public int escenaGuardadoIndice;
    public string saveMapName;
    /// <summary>
    /// Only slot 0 is used; Start fills it from the first puzzle's transform.
    /// </summary>
    public Transform[] posicionPuzzles=new Transform[1];
    public GameObject player;
    public EventosMapa eventosMapaPj;
    public BtnInteraccionAcciones btnInteraccion;
    public movAnimRbdy movimientosPj;
    public GestorCargaEscenas gce;
    public Transform posicionInicialPersonaje;
    public Puertas[] posicionPuertas;
    public bool iniciando;
    public bool listoParaPasar;
    public bool escenaBossEmpezando;
    public Transform boss;
    public Transform bossInstancia;
    public Transform posicionInvoBoss;
    public GestorAudios ga;

    public bool escenaLinterna;

    //Arrays objetos elementos de la escena
    public AccionesInventario[] itemsMapa = new AccionesInventario[0];
    /// <summary>
    /// With the empty defaults, Start simply skips categories a map lacks. Position j in each array
    /// pairs with the third index of datosMapas.
    /// </summary>
    public GestorPuzzles[] puzzlesMapa = new GestorPuzzles[0];
    public ItemDocumento[] documentos = new ItemDocumento[0];
    public GestorEventos[] eventosMapa=new GestorEventos[0];
    public EnemyManager[] enemigosMapa=new EnemyManager[0];

    /// <summary>
    /// When this is null or its state is 1, Start runs the loading fade and enables enemies itself.
    /// </summary>
    public GestorEventos presentacionAlInicio;

    // Start is called before the first frame update
    void Start()
    {
        // Read before anything else, because it decides whether the player gets the start pose or
        // a door pose.
        iniciando = ControlPersistencia.controlPersistencia.iniciandoPartida;
        ControlPersistencia.controlPersistencia.numEscenaGuardado = escenaGuardadoIndice;
        player = GameObject.FindGameObjectWithTag("Player");
        // Fallback lookups, used only when the inspector left these empty.
        if (gce == null)
        {
            gce = GetComponent<GestorCargaEscenas>();
        }
        if (ga == null)
        {
            ga = GetComponentInChildren<GestorAudios>();
        }

        // Without a player, Start returns here, so no documents or map state are restored.
        if (player != null)
        {
            eventosMapaPj = player.GetComponent<EventosMapa>();
            btnInteraccion=player.GetComponent<BtnInteraccionAcciones>();
            movimientosPj =player.GetComponent<movAnimRbdy>();
            btnInteraccion.allCanvas.GetComponent<OrdenCamaras>().verCamaraPrincipal();
            btnInteraccion.allCanvas.enabled=true;
            movimientosPj.ge=this;
            eventosMapaPj.deshabilitarInterfazPj(false);
            eventosMapaPj.restringirMovimiento(false);
            // Enemies stay disabled from here until the events category below enables them.
            eventosMapaPj.deshabilitarEnemigos(true);

            if (escenaLinterna)
            {
                movimientosPj.luzLinterna.SetActive(true);
            }
            else
            {
                movimientosPj.luzLinterna.SetActive(false);
            }

            //Solucion provisional para cambiar entre la posicion inicial si estamos iniciando un mapa desde cero o la posicion del personaje al atravesar una puerta en un mapa
            if (iniciando)
            {
                // The flag is cleared after the start pose is used, so later scene loads place the
                // player at a door.
                player.transform.position = posicionInicialPersonaje.position;
                player.transform.rotation = posicionInicialPersonaje.rotation;
                movimientosPj.camaraScript.ajusteInicialCamara();
                ControlPersistencia.controlPersistencia.iniciandoPartida = false;
            }
            else
            {
                // idPuertaAnterior indexes posicionPuertas. That door is closed, the player takes
                // its spawn transform, and the interaction button is disabled.
                int puertaActual = eventosMapaPj.idPuertaAnterior;
                posicionPuertas[puertaActual].cerrarPuerta();
                player.transform.position = posicionPuertas[puertaActual].posicion.position;
                player.transform.rotation = posicionPuertas[puertaActual].posicion.rotation;
                movimientosPj.camaraScript.ajusteInicialCamara();
                btnInteraccion.botonInteraccion.enabled = false;
                listoParaPasar = false;
            }

            if(puzzlesMapa.Length > 0)
            {
                posicionPuzzles[0] = puzzlesMapa[0].transform;
            }
        }
        else
        {
            return;
        }

        //Recorremos los documentos de la escena y activamos los que aun no se han recogido
        if (documentos.Length > 0)
        {
            for (int i = 0; i < documentos.Length; i++)
            {                    
                // 0 means not yet collected, since ItemDocumento writes 1 on pickup. Documents
                // with 0 are activated; the others are left as the scene has them.
                if (ControlPersistencia.controlPersistencia.estadoLibros[documentos[i].id] == 0)
                {
                    documentos[i].gameObject.SetActive(true);
                    documentos[i].estado = false;                    
                }
            }
        }

        // Walks every category and slot for this map; only categories 0 to 4 have cases, and slots
        // beyond a component array's length do nothing.
        for (int i = 0; i < ControlPersistencia.controlPersistencia.datosMapas.GetLength(1); i++)
        {
            for (int j = 0; j < ControlPersistencia.controlPersistencia.datosMapas.GetLength(2); j++)
            {
                switch (i)
                {
                    case 0:
                        if (j < posicionPuertas.Length) //Aqui editar los estados de todos los eventos por mapa
                        {
                            // Each door gets its stored state and the coordinates [idMapa, 0, j]
                            // of its own cell.
                            posicionPuertas[j].estadoPuerta = ControlPersistencia.controlPersistencia.datosMapas[idMapa, i, j];
                            posicionPuertas[j].idPuerta[0] = idMapa;
                            posicionPuertas[j].idPuerta[1] = i;
                            posicionPuertas[j].idPuerta[2] = j;
                        }
                        else
                        {
                            // This break only leaves the switch, like the one after it; the j loop
                            // goes on.
                            break;
                        }
                        break;
                    case 1:
                        if (j < itemsMapa.Length)
                        {
                            // Items receive their stored value through accionItem and keep their
                            // cell coordinates in idDrop.
                            itemsMapa[j].accionItem(ControlPersistencia.controlPersistencia.datosMapas[idMapa, i, j]);
                            itemsMapa[j].idDrop[0] = idMapa;
                            itemsMapa[j].idDrop[1] = i;
                            itemsMapa[j].idDrop[2] = j;
                        }
                        break;
                    case 2:
                        if (j < puzzlesMapa.Length)
                        {
                            puzzlesMapa[j].puzzleActivado = ControlPersistencia.controlPersistencia.datosMapas[idMapa, i, j];
                            puzzlesMapa[j].armandoId(idMapa, i, j);
                            // The puzzle gets its state and id first, so comprobarPuzzle sees the
                            // restored values.
                            puzzlesMapa[j].comprobarPuzzle();
                        }
                        break;
                    case 3:
                        if (j < eventosMapa.Length)
                        {
                            eventosMapa[j].estadoEvento = ControlPersistencia.controlPersistencia.datosMapas[idMapa, i, j];
                            eventosMapa[j].armandoEventoId(idMapa, i, j);
                            eventosMapa[j].verificarEvento();
                        }
                        else
                        {
                            // Reached for each slot j at or past eventosMapa.Length, including
                            // every slot when the map has no events. For example, with 2 events it
                            // is reached from j = 2 on.
                            if (presentacionAlInicio == null || presentacionAlInicio.estadoEvento == 1)
                            {
                                btnInteraccion.fadeCArgarEscena(false, 1.7f);
                                eventosMapaPj.deshabilitarEnemigos(false);
                            }
                            
                            break;
                        }
                        break;
                    case 4:
                        if (j < enemigosMapa.Length)
                        {
                            // Enemies take their stored state through setEnemyState and keep their
                            // cell coordinates in idEnemy.
                            enemigosMapa[j].setEnemyState(ControlPersistencia.controlPersistencia.datosMapas[idMapa, i, j]);
                            enemigosMapa[j].idEnemy[0] = idMapa;
                            enemigosMapa[j].idEnemy[1] = i;
                            enemigosMapa[j].idEnemy[2] = j;
                        }
                        break;
                }                                      
            }                
        }

        // Runs after all state is restored, so the boss roll comes last.
        if (this.escenaBossEmpezando)
        {
            this.invocarBossProbabilidad();
        }
    }
    public void moverPersonajeFrentePuzzle()
    {
        if (player != null)
        {
            // Uses the position captured in Start; it does nothing when no player was found.
            player.transform.position = posicionPuzzles[0].position;
        }
        else
        {
            return;
        }       
    }
    public void deshabilitarPersonajePuzzle()
    {
        // Puzzle locking blocks movement and the player interface but leaves enemies as they are.
        eventosMapaPj.restringirMovimiento(true);
        eventosMapaPj.deshabilitarInterfazPj(true);
    }
    public void habilitarPersonajePuzzle()
    {
        eventosMapaPj.restringirMovimiento(false);
        eventosMapaPj.deshabilitarInterfazPj(false);
    } 
    public void deshabilitarJugadorPuerta()
    {
        eventosMapaPj.restringirMovimiento(true);
        eventosMapaPj.deshabilitarInterfazPj(true);
        // Door transitions also disable enemies; the enabling version restores all three.
        eventosMapaPj.deshabilitarEnemigos(true);
    }
    public void habilitarJugadorPuerta()
    {
        eventosMapaPj.restringirMovimiento(false);
        eventosMapaPj.deshabilitarInterfazPj(false);
        eventosMapaPj.deshabilitarEnemigos(false);
    }

    public void gameOver()
    {
        // Collected before the singleton is destroyed. Destroy takes effect at the end of the
        // frame, and then scene 0 is loaded.
        PersistirObjeto[] objetoPersistencia = FindObjectsOfType<PersistirObjeto>();
        Destroy(ControlPersistencia.controlPersistencia.gameObject);
        for (int i = 0; i < objetoPersistencia.Length; i++)
        {
            Destroy(objetoPersistencia[i].gameObject); 
        }
        gce.cargarNuevaEscena(0);
    }

    public void invocarBossProbabilidad()
    {
        // The integer Random.Range excludes its upper bound, so the roll is 1..100. With
        // probability 30, rolls 1..29 spawn the boss (29%); otherwise the chance rises to 50 for
        // the next roll.
        int numPorcen = Random.Range(1, 101);
        if (ControlPersistencia.controlPersistencia.probInvocacionBoss > numPorcen)
        {
            this.invocarBoss();
        }
        else
        {
            ControlPersistencia.controlPersistencia.probInvocacionBoss += 20;
        }
    }
    public void invocarBoss()
    {
        // Danger music starts before the boss exists, and the boss is then handed the same
        // GestorAudios.
        ga.PlayDangerMusic();
        this.bossInstancia =Instantiate(boss);
        // Warp places the NavMeshAgent directly at the spawn point.
        bossInstancia.GetComponent<UnityEngine.AI.NavMeshAgent>().Warp(posicionInvoBoss.position);
        bossInstancia.GetComponent<BossIA>().gestorAudios = this.ga;
    }
}

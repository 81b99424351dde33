/*
 * Checks the start of the game, scene changes and game over by running scene 0 through the test
 * host and then asserting on the host's load log, the active build index, the scene count and the
 * player's position. Arrancar installs a builder that builds scene 0 and each map index on demand,
 * loads scene 0 and runs three frames. PresentacionYaVista writes a save that marks the
 * presentation as seen and restarts the host from that folder, so it must run before Arrancar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Jobs 1, 4 and 5: the start, scene changes, game over.
public class InicioTests : PruebaJuego
{
    /// <summary>The game as it starts: scene 0 loads, and each map index builds its map.</summary>
    static void Arrancar()
    {
        // The host calls this with the build index it is loading: index 0 gets the title scene,
        // and any other index gets a bare map.
        Anfitrion.constructorEscenas = i =>
        {
            if (i == 0) Escenas.ConstruirEscena0();
            else Escenas.ConstruirMapa(i);
        };
        SceneManager.LoadScene(0);
        Anfitrion.Fotogramas(3);
    }

    void PresentacionYaVista()
    {
        ControlPersistencia cp = NuevoControl();
        // A value of 1 marks the presentation as seen; the first test shows a fresh save going
        // from unseen to 1 once the presentation has played.
        cp.presentacionInicial = 1;
        cp.guardar();
        // This empties the world, so the next Arrancar reads the file that was just saved.
        Anfitrion.Reiniciar(carpeta);
    }

    [Fact]
    public void PrimerInicioVeLaPresentacionYCargaElMapaGuardado()
    {
        Arrancar();
        // On a first start, scene 7 loads on top while scene 0 stays the active scene.
        Assert.Contains("cargada 7 Escena7 (encima)", Anfitrion.registro);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        // 49 seconds covers the presentation; after it, map 34 is active and the player stands on
        // the map's start point.
        Anfitrion.Segundos(49);
        ControlPersistencia cp = ControlPersistencia.controlPersistencia;
        Assert.Equal(1, cp.presentacionInicial);
        Assert.Equal(34, SceneManager.GetActiveScene().buildIndex);
        Assert.False(cp.iniciandoPartida);
        Transform inicio = GameObject.Find("GestorEscena/PosicionInicial").transform;
        Assert.Equal(inicio.position, GameObject.FindGameObjectWithTag("Player").transform.position);
    }

    [Fact]
    public void UnSegundoInicioSaltaLaPresentacion()
    {
        PresentacionYaVista();
        Arrancar();
        // With the presentation already seen, scene 7 never appears in the log.
        Assert.DoesNotContain(Anfitrion.registro, l => l.StartsWith("cargada 7"));
        Assert.Equal(34, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void LaCinematicaCargaEncimaYSeCierraPorNombreMientrasElMapaSigue()
    {
        PresentacionYaVista();
        Arrancar();
        GestorEscena ge = GameObject.Find("GestorEscena").GetComponent<GestorEscena>();

        ge.gce.cargarCinematica(53);
        Anfitrion.Fotogramas(1);
        Assert.Equal(2, SceneManager.sceneCount);
        ge.gce.cerrarEscena("CinematicPiano2");
        Anfitrion.Fotogramas(1);
        Assert.Equal(1, SceneManager.sceneCount);
        // The map's GestorEscena survives closing the cinematic.
        Assert.True(ge);

        // The loading screen shows while the next map loads, and the new map fades it away.
        ge.btnInteraccion.fadeCArgarEscena(true, 1f);
        Anfitrion.Segundos(1.2f);
        GameObject cargando = GameObject.Find("Interfaz/CanvasCargandoSiguienteEscena/Cargando");
        Assert.NotNull(cargando);
        // Child 1's RawImage has its uvRect x read twice, five frames apart, to show that the
        // smoke texture scrolls.
        float humo = cargando.transform.GetChild(1).GetComponent<UnityEngine.UI.RawImage>().uvRect.x;
        Anfitrion.Fotogramas(5);
        Assert.NotEqual(humo, cargando.transform.GetChild(1).GetComponent<UnityEngine.UI.RawImage>().uvRect.x);
        // As CinematicaAscensor does: no door to come through, so the map's start point.
        ControlPersistencia.controlPersistencia.iniciandoPartida = true;
        ge.gce.cargarNuevaEscena(40);
        Anfitrion.Fotogramas(2);
        Assert.Equal(40, SceneManager.GetActiveScene().buildIndex);
        // Loading map 40 replaces the old map, so its GestorEscena is destroyed.
        Assert.False(ge);
        Anfitrion.Segundos(2);
        Assert.False(cargando.activeSelf);
    }

    [Fact]
    public void ElGameOverRecargaElArchivoDesdeLaEscena0()
    {
        PresentacionYaVista();
        Arrancar();
        ControlPersistencia viejo = ControlPersistencia.controlPersistencia;
        viejo.vidaPersonaje = 0;

        GameObject.Find("GestorEscena").GetComponent<GestorEscena>().gameOver();
        Anfitrion.Fotogramas(1);
        // Game over destroys the old ControlPersistencia and reloads scene 0; the new one reads
        // health 100 back from the save file.
        Assert.False(viejo);
        Assert.Contains("cargada 0 Escena0", Anfitrion.registro);
        Assert.Equal(100, ControlPersistencia.controlPersistencia.vidaPersonaje);
        Anfitrion.Fotogramas(2);
        Assert.Equal(34, SceneManager.GetActiveScene().buildIndex);
        // After the reload exactly one player exists, so none is duplicated.
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
    }
}

/*
 * Checks item pickup, the inventory screen, the inventory restored from a save, and documents.
 * Each test first writes a save with PartidaGuardada and restarts, then calls Continuar to load
 * scene 0. Scene 0 moves on to map 8, which armarMapa can furnish with pickups, documents or a
 * save point. The helpers drive the player by sending trigger messages and clicking buttons.
 * Results are read from UI texts, the slots and ControlPersistencia's arrays, including
 * datosMapas, where each map keeps per-category cells that mark whether an item is still on the
 * map.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// Jobs 16, 17, 18 and 21: picking up items, the inventory screen, the inventory restored from the
// save, documents.
public class InventarioTests : PruebaJuego
{
    /// <summary>
    /// Map 8 is both the saved map and the only map index the builder in Continuar builds.
    /// </summary>
    const int Mapa = 8;
    const string Slots = "Interfaz/Inventario/PanelInventarioMarco/GestorSlots/";
    const string PanelInfo = "Interfaz/Inventario/PanelInfo";
    GameObject jugador;

    static ControlPersistencia CP => ControlPersistencia.controlPersistencia;

    /// <summary>
    /// The save file a game starts from: the presentation already seen, map Mapa saved, and what
    /// datos sets. The world is then emptied, as when the game is closed.
    /// </summary>
    void PartidaGuardada(Action<ControlPersistencia> datos)
    {
        ControlPersistencia cp = NuevoControl();
        cp.presentacionInicial = 1;
        cp.numEscenaGuardado = Mapa;
        // datos may be null, in which case only the presentation flag and the map index are saved.
        datos?.Invoke(cp);
        cp.guardar();
        Anfitrion.Reiniciar(carpeta);
    }

    /// <summary>
    /// Starts the game: scene 0 (title, player, ControlPersistencia reading the file, the item
    /// prefabs BaseDatosObjetos restores slots from, by id) loads the saved map, built with what
    /// armarMapa adds to it.
    /// </summary>
    void Continuar(Action<GameObject> armarMapa)
    {
        // Indexes other than 0 and Mapa build nothing.
        Anfitrion.constructorEscenas = i =>
        {
            if (i == 0)
            {
                Escenas.ConstruirEscena0();
            }
            else if (i == Mapa)
            {
                armarMapa?.Invoke(Escenas.ConstruirMapa(i));
            }
        };
        SceneManager.LoadScene(0);
        // Three seconds let scene 0 load and hand over to the saved map, which the next line
        // requires to be active.
        Anfitrion.Segundos(3);
        Assert.Equal(Mapa, SceneManager.GetActiveScene().buildIndex);
        jugador = GameObject.FindGameObjectWithTag("Player");
    }

    /// <summary>A pickup on the map: an instance of scene 0's prefab for item id.</summary>
    static AccionesInventario Item(Transform mapa, int id, int cantidad)
    {
        // The id is used as the index into BaseDatosObjetos.objetos, so it picks scene 0's prefab
        // for that item.
        AccionesInventario item = UnityEngine.Object.Instantiate(GameObject.Find("Interfaz/Inventario").GetComponent<BaseDatosObjetos>().objetos[id]);
        // Passing false keeps the prefab's local transform, and the pickup becomes part of the
        // map.
        item.transform.SetParent(mapa, false);
        item.cantidad = cantidad;
        return item;
    }

    /// <summary>The player walks into the object's trigger and presses "Interaccion".</summary>
    void Interactuar(Component objeto)
    {
        // The trigger is sent to the player with the object's collider, and a frame runs before
        // the interaction button is pressed.
        Anfitrion.Mensaje(jugador, "OnTriggerEnter", objeto.GetComponent<Collider>());
        Anfitrion.Fotogramas(1);
        Interaccion();
    }

    static string Texto(string ruta) => GameObject.Find(ruta).GetComponent<Text>().text;
    static bool Visible(string ruta) => GameObject.Find(ruta).GetComponent<Image>().enabled;
    /// <summary>
    /// For example, Celdas(1, 3) returns datosMapas[8, 1, 0..2]; the first test reads 1 for an item
    /// still on the map and 0 once it has been picked up.
    /// </summary>
    static int[] Celdas(int categoria, int n) => Enumerable.Range(0, n).Select(j => CP.datosMapas[Mapa, categoria, j]).ToArray();

    [Fact]
    public void RecogerUnObjetoLoPoneEnElPrimerHuecoLibreOEnSuMonton()
    {
        // The map builder fills this array during Continuar, so the test reaches the pickups
        // through the closure.
        AccionesInventario[] items = null;
        PartidaGuardada(null);
        // A key (id 14) and two pistol-ammo stacks of the same id 3, with 6 and 4 rounds.
        Continuar(mapa => mapa.GetComponent<GestorEscena>().itemsMapa = items = new AccionesInventario[]
        {
            Item(mapa.transform, 14, 0),
            Item(mapa.transform, 3, 6),
            Item(mapa.transform, 3, 4),
        });
        Assert.Equal(new[] { 1, 1, 1 }, Celdas(1, 3));

        Interactuar(items[0]);
        Assert.True(GameObject.Find(PanelInfo).GetComponent<Canvas>().enabled);
        Assert.Equal("You have found Llave1", Texto(PanelInfo + "/Contenido/Nombre"));
        Assert.Equal("Descripcion de Llave1", Texto(PanelInfo + "/Contenido/Descripcion"));
        // Time stops while the info panel is open, and closing it sets the time scale back to 1.
        Assert.Equal(0, Time.timeScale);
        Assert.False(items[0].gameObject.activeSelf);
        Assert.Equal(new[] { 0, 1, 1 }, Celdas(1, 3));
        Assert.Contains(jugador.GetComponent<AudioSource>().reproducidos, c => c.name == "AdquirirObjeto");
        Clic(PanelInfo + "/B_Cerrar");
        Assert.Equal(1, Time.timeScale);

        Interactuar(items[1]);
        Clic(PanelInfo + "/B_Cerrar");
        Interactuar(items[2]);
        Clic(PanelInfo + "/B_Cerrar");
        Anfitrion.Fotogramas(1);

        Assert.Equal(14, Slot(0).objeto.idObjeto);
        Assert.Equal(3, Slot(1).objeto.idObjeto);
        // 6 + 4 = 10: the second ammo pickup joins the stack in slot 1 instead of taking slot 2.
        Assert.Equal(10, Slot(1).cantidad);
        Assert.Equal("10", Slot(1).cantidadTxt.text);
        Assert.False(Slot(2).ocupado);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<MunicionPistola>(), m => m.transform.position.y == 1000);
        // An id of 100 marks an empty slot in the save arrays.
        Assert.Equal(new[] { 14, 3, 100 }, CP.idInventario.Take(3));
        Assert.Equal(new[] { 0, 10, 0 }, CP.cantidadItemSlot.Take(3));
        Assert.Equal(new[] { 0, 0, 0 }, Celdas(1, 3));
    }

    [Fact]
    public void ElInventarioSeleccionaUsaYMuestraLaInfoDelObjeto()
    {
        // Health 40 and one medicine (id 7) in slot 0.
        PartidaGuardada(cp =>
        {
            cp.vidaPersonaje = 40;
            cp.idInventario[0] = 7;
            cp.cantidadItemSlot[0] = 1;
        });
        Continuar(null);
        RectTransform marco = (RectTransform)GameObject.Find("Interfaz/Inventario/PanelInventarioMarco").transform;
        // The inventory panel starts off-screen at x -165, and the button slides it to 0 within
        // two seconds.
        Assert.Equal(-165, marco.anchoredPosition.x);
        Clic("Interfaz/CanvasAccionesInventario/B_Inventario");
        Anfitrion.Segundos(2);
        Assert.Equal(0, marco.anchoredPosition.x);

        AccionesInventario medicina = Slot(0).objeto;
        Clic(Slots + "Slot0/Boton");
        Assert.True(Visible(Slots + "MarcoSeleccionado"));
        Assert.True(Visible("Interfaz/CanvasAccionesInventario/B_Usar"));
        Assert.True(Visible("Interfaz/CanvasAccionesInventario/B_Info"));

        Clic("Interfaz/CanvasAccionesInventario/B_Info");
        Assert.True(GameObject.Find(PanelInfo).GetComponent<Canvas>().enabled);
        Assert.Equal("Descripcion de Medicamentos", Texto(PanelInfo + "/Contenido/Descripcion"));
        Clic(PanelInfo + "/B_Cerrar");

        Clic("Interfaz/CanvasAccionesInventario/B_Usar");
        Anfitrion.Fotogramas(1);
        // Using the medicine raises health from 40 to 65, empties the slot and hides the selection
        // and action buttons.
        Assert.Equal(65, CP.vidaPersonaje);
        Assert.False(Slot(0).ocupado);
        Assert.Null(Slot(0).objeto);
        Assert.False(Visible(Slots + "MarcoSeleccionado"));
        Assert.False(Visible("Interfaz/CanvasAccionesInventario/B_Usar"));
        Assert.Equal(100, CP.idInventario[0]);
        Assert.Equal(0, CP.cantidadItemSlot[0]);
        Assert.Equal("You have used <color=green> Medicamentos</color>", Texto("Interfaz/CanvasBocadillos/Texto"));
        Anfitrion.Segundos(2.1f);
        // The used medicine object is destroyed about two seconds later.
        Assert.False(medicina);
    }

    [Fact]
    public void ElInventarioGuardadoSeRehaceAlEmpezarLaPartida()
    {
        // A pistol in slot 0, a key in slot 2 and 13 rifle rounds in slot 3.
        PartidaGuardada(cp =>
        {
            // Slot 1 is not set, so it stays as NuevoControl left it, and the assertions expect it
            // empty.
            cp.idInventario[0] = 0;
            cp.idInventario[2] = 14;
            cp.idInventario[3] = 4;
            cp.cantidadItemSlot[3] = 13;
        });
        Continuar(null);

        // Built in scene 0, the slots' items are still there once the map has loaded.
        Assert.IsType<Pistola>(Slot(0).objeto);
        Assert.False(Slot(1).ocupado);
        Assert.IsType<Llave1>(Slot(2).objeto);
        Assert.Equal(2, Slot(2).objeto.posicionSlot);
        // A restored item's collider is off, so it cannot be picked up again from the world.
        Assert.False(Slot(2).objeto.GetComponent<Collider>().enabled);
        Assert.IsType<MunicionFusil>(Slot(3).objeto);
        Assert.Equal(13, Slot(3).cantidad);
        Assert.Equal(13, Slot(3).objeto.cantidad);
        Assert.Equal("13", Slot(3).cantidadTxt.text);

        // Each one works: the pistol is drawn, the key is spent, the rounds want the rifle.
        Usar(0);
        Assert.True(jugador.GetComponent<movAnimRbdy>().pistola.activeSelf);
        // The pistol sets armaActiva to 2.
        Assert.Equal(2, CP.armaActiva);
        // Using the key frees its slot and writes 100 back into the save.
        Usar(2);
        Assert.False(Slot(2).ocupado);
        Assert.Equal(100, CP.idInventario[2]);
        Usar(3);
        Assert.Equal("I need an assault rifle", Bocadillo());
    }

    [Fact]
    public void UnDocumentoRecogidoSeLeeYQuedaEnEstadoLibrosTrasGuardar()
    {
        // The builder runs on each Continuar, so after the second start doc refers to the new
        // map's document.
        ItemDocumento doc = null;
        Action<GameObject> mapaConDiario = mapa =>
        {
            GameObject go = Escenas.Objeto("Diario", mapa.transform);
            go.tag = "ObjetoDocumento";
            go.AddComponent<BoxCollider>().isTrigger = true;
            doc = go.AddComponent<ItemDocumento>();
            doc.id = 3;
            doc.textoExpresion = "Someone wrote this in a hurry";
            // The document is built inactive; the assertion after loading shows that the map
            // switches it on while it has not been collected.
            go.SetActive(false);
            mapa.GetComponent<GestorEscena>().documentos = new[] { doc };
            Escenas.ConstruirPuntoGuardado(new Vector3(2, 0, 6));
        };
        PartidaGuardada(null);
        Continuar(mapaConDiario);
        Assert.True(doc.gameObject.activeSelf);

        Interactuar(doc);
        Anfitrion.Mensaje(jugador, "OnTriggerExit", doc.GetComponent<Collider>());
        Assert.False(doc.gameObject.activeSelf);
        // The document's id 3 selects the estadoLibros entry that marks it as collected.
        Assert.Equal(1, CP.estadoLibros[3]);
        Assert.True(GameObject.Find("Interfaz/CanvasHistoria").GetComponent<Canvas>().enabled);
        // 1.5 seconds pass before the story canvas shows its title and text.
        Anfitrion.Segundos(1.5f);
        Assert.Equal("Documento 3", Texto("Interfaz/CanvasHistoria/Titulo"));
        Assert.Equal("Texto del documento 3", Texto("Interfaz/CanvasHistoria/Scroll/Contenido/Texto"));
        Assert.Equal("Someone wrote this in a hurry", Texto("Interfaz/CanvasBocadillos/Texto"));
        Clic("Interfaz/CanvasHistoria/B_Salir");

        // Interacting with the save point opens the save screen, and B_Guardar writes the file
        // that the restart reads.
        Interactuar(GameObject.Find("PuntoGuardado").transform);
        Clic("Interfaz/CanvasGuardar/B_Guardar");
        Clic("Interfaz/CanvasGuardar/B_Cerrar");

        // The next start: the document stays collected, in the file, on the map and on the
        // documents screen.
        Anfitrion.Reiniciar(carpeta);
        Continuar(mapaConDiario);
        Assert.Equal(1, CP.estadoLibros[3]);
        // The collected document is not switched on again on the new map.
        Assert.False(doc.gameObject.activeSelf);
        GameObject boton = GameObject.Find("Interfaz/CanvasHistoria/Documentos/Documento3");
        Assert.True(boton.GetComponent<Button>().interactable);
        Assert.Equal(Color.white, boton.GetComponent<Image>().color);
        // Document 2 was never collected, so its button stays disabled.
        Assert.False(GameObject.Find("Interfaz/CanvasHistoria/Documentos/Documento2").GetComponent<Button>().interactable);
    }
}

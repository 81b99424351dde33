/*
 * Holds the game's saved state in one component that survives scene loads and stores it in a
 * single binary file under Application.persistentDataPath. Awake sets the static instance and
 * calls cargar. cargar either copies a deserialized PlayerData into the public fields or, when no
 * file exists, calls inicializarDatos to fill defaults and save them at once. guardar copies every
 * field into a new PlayerData and serializes it over the file. Component and PlayerData fields
 * mirror each other, so a new persisted value needs a field in both and a copy in guardar and
 * cargar.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

/// <summary>
/// Serializable snapshot that BinaryFormatter writes and reads. The initial array sizes below only
/// apply to a freshly built instance, because guardar overwrites every field with the component's
/// values, including the array references.
/// </summary>
[System.Serializable]
class PlayerData
{
    public int personajeActual;
    public int flechasActivas;
    public int vidaPersonaje;
    public int vidaEdward;
    public int vidaJohn;
    public int municionPersonaje;
    public int municionFlechas;
    public int municionFlechasExplosivas;
    public int municionPolicia;
    public int municionFusil;
    public string escenaActual;
    /// <summary>
    /// These 13-entry defaults are never what gets saved: guardar assigns the component's own
    /// gestionSlots, idInventario and cantidadItemSlot arrays, whose lengths go into the file.
    /// </summary>
    public string[] gestionSlots = new string[13];
    public int[] idInventario = new int[13];
    public int[] cantidadItemSlot = new int[13];
    public bool iniciandoPartida;
    public int[] estadoLibros = new int[14];
    /// <summary>
    /// guardar replaces this 3×4×5 allocation with the component's datosMapas. The file therefore
    /// stores the component's dimensions, for example 70×5×20 after inicializarDatos on a fresh
    /// component.
    /// </summary>
    public int[,,] datosMapas = new int[3, 4, 5];
    public int numEscenaGuardado;
    public int[] puertasConevento = new int[10];
    public int probInvocacionBoss;
    public int indexBossItemDrop;
    public int armaActiva;
    public int presentacionInicial;
    public int numSaves;
    /// <summary>
    /// This generic List&lt;string&gt; in the object graph is why PlayerDataBinder must accept the
    /// list type as well as PlayerData.
    /// </summary>
    public List<string> savesList = new List<string>();
}

/// <summary>
/// Limits what cargar can deserialize. BinaryFormatter passes type names recorded in the stream to
/// this binder, which resolves only PlayerData and List&lt;string&gt; and throws for anything else,
/// so loading stops instead of producing another type.
/// </summary>
sealed class PlayerDataBinder : SerializationBinder
{
    public override System.Type BindToType(string assemblyName, string typeName)
    {
        // Types are compared by full name only and assemblyName is ignored, so a save still loads
        // if the assembly name written into it differs.
        if (typeName == typeof(PlayerData).FullName)
        {
            return typeof(PlayerData);
        }
        // A List<string> is recorded as this prefix followed by the String type's
        // assembly-qualified name and closing brackets. Matching only the prefix accepts it
        // whatever version details follow.
        if (typeName.StartsWith("System.Collections.Generic.List`1[[System.String,"))
        {
            return typeof(List<string>);
        }
        // The exception propagates through Deserialize and, after cargar's finally has closed the
        // file, out of cargar and Awake.
        throw new SerializationException("Tipo no permitido en el archivo de guardado: " + typeName);
    }
}

public class ControlPersistencia : MonoBehaviour
{
    /// <summary>
    /// Public static reference assigned by the first ControlPersistencia whose Awake runs, giving
    /// any script access to the persisted fields.
    /// </summary>
    public static ControlPersistencia controlPersistencia;

    /// <summary>
    /// primeraCarga has no counterpart in PlayerData, so guardar and cargar neither store nor
    /// restore it; it keeps its value only while this object lives.
    /// </summary>
    public bool primeraCarga;
    public int personajeActual;
    public int flechasActivas;
    public int vidaPersonaje;
    public int vidaEdward;
    /// <summary>
    /// Both cargar's load path and inicializarDatos assign vidaJohn, so this initial 100 only lasts
    /// until Awake's cargar completes.
    /// </summary>
    public int vidaJohn = 100;
    public int municionPersonaje;
    public int municionFlechas;
    public int municionFlechasExplosivas;
    public int municionPolicia;
    public int municionFusil;
    public string escenaActual;
    public int armaActiva;
    /// <summary>
    /// No initializer; cargar replaces it with the saved array, and inicializarDatos with a new
    /// 13-entry array filled with empty strings.
    /// </summary>
    public string[] gestionSlots;
    /// <summary>
    /// The slot loop in inicializarDatos runs to gestionSlots.Length and indexes idInventario and
    /// cantidadItemSlot with the same i, so these three arrays must keep equal lengths (13).
    /// </summary>
    public int[] idInventario = new int[13];
    public int[] cantidadItemSlot = new int[13];
    public bool iniciandoPartida;
    /// <summary>
    /// inicializarDatos zeroes estadoLibros and puertasConevento in place and never reallocates
    /// them. Their lengths (14 and 10 here) therefore come from whichever array is currently
    /// assigned, which may be one loaded by cargar.
    /// </summary>
    public int[] estadoLibros = new int[14];
    /// <summary>
    /// Three indices. The first is the value switched on in inicializarDatos; labels exist for 0 to
    /// 57, so 58 to 69 get no first-category values there. The second selects one of the five
    /// categories that method handles by j. The third is an entry within that category. 70×5×20
    /// holds 7000 ints, all saved with the rest of the state.
    /// </summary>
    public int[,,] datosMapas = new int[70, 5, 20];
    public int numEscenaGuardado;
    public int[] puertasConevento = new int[10];
    public int presentacionInicial;
    public int probInvocacionBoss;
    public int indexBossItemDrop;
    /// <summary>
    /// inicializarDatos resets these to 0 and a new empty list; otherwise this component only saves
    /// and restores them.
    /// </summary>
    public int numSaves;
    public List<string> savesList = new List<string>();

    /// <summary>
    /// Built in Awake; guardar and cargar use it directly, so Awake must run before either is
    /// called.
    /// </summary>
    private string rutaArchivo;

    void Awake()
    {
        
        // A single fixed file name, so each guardar replaces the one previous save.
        rutaArchivo = Application.persistentDataPath + "/datos.dat";
        // The first instance becomes the static one and is kept across scene loads with
        // DontDestroyOnLoad. A later copy that finds a different instance already set destroys its
        // own GameObject.
        if (controlPersistencia == null)
        {
            DontDestroyOnLoad(gameObject);
            controlPersistencia = this;
        }
        else if (controlPersistencia != this)
        {
            Destroy(gameObject);
        }
        // Loading in Awake means the fields hold saved or default values before Start runs on
        // objects loaded with this one.
        cargar();

		// Default to Not Placing the device
		// to sleep when the user is idle.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }


    /// <summary>
    /// Builds a PlayerData from the current fields and serializes it to rutaArchivo. File.Create
    /// truncates any existing file, so the previous save is gone as soon as writing starts.
    /// </summary>
    public void guardar()
    {
        // No Binder is set here; the binder only affects reading type names back in cargar.
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(rutaArchivo);
        PlayerData data = new PlayerData();
        data.personajeActual = personajeActual;
        data.flechasActivas = flechasActivas;
        data.vidaPersonaje = vidaPersonaje;
        data.vidaEdward = vidaEdward;
        data.vidaJohn = vidaJohn;
        data.municionPersonaje = municionPersonaje;
        data.municionFlechas = municionFlechas;
        data.municionFlechasExplosivas = municionFlechasExplosivas;
        data.municionPolicia = municionPolicia;
        data.municionFusil = municionFusil;
        data.escenaActual = escenaActual;
        // Arrays and the list are reference types, so data holds the same objects as this
        // component, not copies. Serialize writes their contents as they stand at that moment.
        data.gestionSlots = gestionSlots;
        data.idInventario = idInventario;
        data.cantidadItemSlot = cantidadItemSlot;
        data.iniciandoPartida = iniciandoPartida;
        data.estadoLibros = estadoLibros;
        data.probInvocacionBoss = probInvocacionBoss;
        data.indexBossItemDrop = indexBossItemDrop;
        data.armaActiva = armaActiva;
        data.numSaves = numSaves;
        data.savesList = savesList;
        data.presentacionInicial = presentacionInicial;
        // datosMapas is written with its current dimensions, and cargar later restores exactly
        // those dimensions rather than the field's initial 70×5×20.
        data.datosMapas = datosMapas;
        data.numEscenaGuardado = numEscenaGuardado;
        data.puertasConevento = puertasConevento; 

        // A single call writes the whole PlayerData graph, nested arrays and savesList included,
        // into the stream.
        bf.Serialize(file, data);
        file.Close();
    }

    /// <summary>
    /// Loads the save file if it exists; otherwise inicializarDatos creates defaults and writes a
    /// file. In both cases every persisted field ends up set.
    /// </summary>
    public void cargar()
    {
        if (File.Exists(rutaArchivo))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // Set before Deserialize so that PlayerDataBinder checks each type name read from the
            // file.
            bf.Binder = new PlayerDataBinder();
            // FileMode.Open expects an existing file, which the File.Exists check above
            // establishes.
            FileStream file = File.Open(rutaArchivo, FileMode.Open);
            PlayerData data;
            // The finally closes the stream whether Deserialize and the cast to PlayerData succeed
            // or throw. On failure the exception leaves cargar with no field changed, because the
            // copies below have not started.
            try { data = (PlayerData)bf.Deserialize(file); }
            finally { file.Close(); }
            // Each field takes the saved value. Arrays and the list are replaced by the
            // deserialized objects, so their lengths and datosMapas' dimensions come from the
            // file, not from the field initializers.
            personajeActual = data.personajeActual;
            flechasActivas = data.flechasActivas;
            vidaPersonaje = data.vidaPersonaje;
            vidaEdward = data.vidaEdward;
            vidaJohn = data.vidaJohn;
            municionPersonaje = data.municionPersonaje;
            municionFlechas = data.municionFlechas;
            municionFlechasExplosivas = data.municionFlechasExplosivas;
            municionPolicia = data.municionPolicia;
            municionFusil = data.municionFusil;
            escenaActual = data.escenaActual;
            gestionSlots = data.gestionSlots;
            idInventario = data.idInventario;
            cantidadItemSlot = data.cantidadItemSlot;
            iniciandoPartida = data.iniciandoPartida;
            datosMapas = data.datosMapas;
            numEscenaGuardado = data.numEscenaGuardado;
            estadoLibros = data.estadoLibros;
            probInvocacionBoss = data.probInvocacionBoss;
            indexBossItemDrop = data.indexBossItemDrop;
            presentacionInicial = data.presentacionInicial;
            armaActiva = data.armaActiva;
            numSaves = data.numSaves;
            savesList = data.savesList;
            puertasConevento = data.puertasConevento;
            file.Close();
        }
        else
        {
            // With no save file, defaults are built and inicializarDatos ends by calling guardar,
            // so the next cargar finds a file and takes the load path.
            inicializarDatos();
        }
    }

    /// <summary>
    /// Resets every persisted value to a new-game state and then saves it. Scalars and the
    /// inventory arrays get fresh values. estadoLibros, puertasConevento and datosMapas are
    /// rewritten in place, with loops bounded by their current lengths. In datosMapas the first
    /// category is filled per index from fixed tables and the other four are filled uniformly;
    /// first-category entries not listed keep their prior values. Because the method is public,
    /// calling it later replaces both the in-memory state and the file with these defaults.
    /// </summary>
    public void inicializarDatos()
    {
        personajeActual = 0;
        flechasActivas = 0;
        // All three health values start at 100 and all five ammunition counters at 0.
        vidaPersonaje = 100;
        vidaEdward = 100;
        vidaJohn = 100;
        municionPersonaje = 0;
        municionFlechas = 0;
        municionFlechasExplosivas = 0;
        municionPolicia = 0;
        municionFusil = 0;
        escenaActual = string.Empty;
        gestionSlots = new string[13];
        idInventario = new int[13];
        cantidadItemSlot = new int[13];
        iniciandoPartida = true;
        numEscenaGuardado = 34;
        probInvocacionBoss = 100;
        indexBossItemDrop = 0;
        presentacionInicial = 0;
        armaActiva = 0;
        numSaves = 0;
        // A new list here, so any list previously shared with a loaded PlayerData is no longer
        // referenced by this component.
        savesList = new List<string>();

        // Covers each of the 13 slots: the gestionSlots entry becomes an empty string, the item id
        // 100 and the quantity 0. For example, after the loop idInventario[12] is 100 and
        // cantidadItemSlot[12] is 0.
        for (var i = 0; i < gestionSlots.Length; i++)
        {
            gestionSlots[i] = string.Empty;
            idInventario[i] = 100;
            cantidadItemSlot[i] = 0;
        }

        // Zeroing in place keeps the current array, so a 14-entry estadoLibros ends as 14 zeros,
        // and a loaded array of another length is zeroed at that length.
        for(var i = 0; i < estadoLibros.Length; i++)
        {
            estadoLibros[i] = 0;
        }

        // The same in-place reset for puertasConevento, which has 10 entries on a fresh component.
        for (var i = 0; i < puertasConevento.Length; i++)
        {
            puertasConevento[i] = 0;
        }


        // GetLength supplies the bounds, so the loops follow the dimensions of whichever
        // datosMapas is assigned. On a fresh component i runs 0 to 69, j 0 to 4 and k 0 to 19.
        for (var i = 0; i < datosMapas.GetLength(0); i++)
        {

            for (var j = 0; j < datosMapas.GetLength(1); j++)
            {
                // j selects the category; any j past 4 matches no case and is left as it is.
                switch (j)
                {
                    // The first category is filled entry by entry: for each k, the switch on i
                    // decides whether that (i, k) pair has a defined start value. Entries with no
                    // case, or with k past the listed count, are not written.
                    case 0: //recorridos
                        for (var k = 0; k < datosMapas.GetLength(2); k++)
                        {
                            // i selects the block of entries. Labels 0 to 57 exist, so for indices
                            // 58 and above no first-category entry is written here.
                            switch (i)
                            {
                                case (0): //abadiaBiblioteca
                                    // The k < 5 guard and the inner switch agree, so only k from 0
                                    // to 4 receive values. Trace for i = 0: k = 0, 1, 2, 3, 4 give
                                    // 1, 0, 1, 0, 1, and k = 5 to 19 stay as they were (0 on a
                                    // fresh array).
                                    if (k < 5)
                                    {
                                        switch (k)
                                        {
                                            case 0: //Tutorial
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 1: //AbadiaRodeada
                                                datosMapas[i, j, k] = 0;
                                                break;
                                            case 2: //EntrarBibliotecaMonjes
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 3: //PrimeraComunicaciónBibliotecaMonjes
                                                datosMapas[i, j, k] = 0;
                                                break;
                                            case 4: //MatarPrimerMonjeBiblioteca
                                                datosMapas[i, j, k] = 1;
                                                break;
                                        }
                                    }
                                    break;
                                // For i = 1 only k = 0 is written, with 1; the other 19 entries of
                                // datosMapas[1,0,*] are untouched.
                                case (1): //abadiaBiblioteca2
                                    if (k < 1)
                                    {
                                        switch (k)
                                        {                                        
                                            case 0: //HablarConJavier
                                                datosMapas[i, j, k] = 1;
                                                break;
                                        }
                                    }
                                    break;
                                // i = 2 has six entries, giving datosMapas[2,0,0..5] = 1, 0, 1, 1,
                                // 1, 1.
                                case (2): //abadiaDespacho
                                    if (k < 6)
                                    {
                                        switch (k)
                                        {
                                            case 0: //EntrarDespachoJorge
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 1: //CartaMisionReyMuerto
                                                datosMapas[i, j, k] = 0;
                                                break;
                                            case 2: //NecesitasTestamentoDelBisabuelo
                                                datosMapas[i, j, k] = 1;                                            
                                                break;
                                            case 3: //ExtremoUncionConEdward
                                                datosMapas[i, j, k] = 1;                                               
                                                break;
                                            case 4: //HablarPorPrimeraVezAlotDespuesDeMision
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 5: //MatarPrimerCaminante
                                                datosMapas[i, j, k] = 1;
                                                break;
                                        }
                                    }
                                    break;
                                // i = 3 yields 1, 1, 0, 1 for k = 0 to 3.
                                case (3): //abadiaPasadizoNecrofilo
                                    if (k < 4)
                                    {
                                        switch (k)
                                        {
                                            case 0: //PrimeraEntradaPasadizo
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 1: //PrimeraComunicacionNecrofilo
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 2: //NecrofiloBorracho
                                                datosMapas[i, j, k] = 0;
                                                break;
                                            case 3: //PrimerEncarguitoAlot
                                                datosMapas[i, j, k] = 1;
                                                break;
                                        }
                                    }
                                    break;
                                // Empty labels such as 4, 5 and 6 write nothing, so those indices
                                // keep their prior first-category values; on a fresh array that is
                                // 0 for all 20 entries.
                                case (4): //abadiaTrompetista
                                    break;
                                case (5): //abadiaBodega
                                    break;
                                case (6): //abadiaVestuario
                                    break;
                                // Single-entry blocks like this one set only datosMapas[i,0,0],
                                // here to 1, and leave k = 1 to 19 alone.
                                case (7): //abadiaCapilla
                                    if (k < 1)   
                                    {
                                        switch (k)
                                        {
                                            case 0: //EntrarCapilla
                                                datosMapas[i, j, k] = 1;
                                                break;                                        
                                        }
                                    }
                                    break;
                                // i = 8 gets 1 at k = 0 and 0 at k = 1.
                                case (8): //abadiaOratorio
                                    if (k < 2)
                                    {
                                        switch (k)
                                        {
                                            case 0: //BajarAOratorio
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 1: //SubirDeOratorio
                                                datosMapas[i, j, k] = 0;
                                                break;                                        
                                        }
                                    }
                                    break;
                                case (9): //abadiaTejado
                                    if (k < 1)
                                    {
                                        switch (k)
                                        {
                                            case 0: //EntrarATejado
                                                datosMapas[i, j, k] = 1;
                                                break;                                      
                                        }
                                    }
                                    break;
                                case (10): //abadiaTumbaReyMuerto  
                                    break;
                                case (11): //abadiaPasadizoNovicio
                                    if (k < 1)   
                                    {
                                        switch (k)
                                        {
                                            case 0: //PrimeraEntradaPasadizo
                                                datosMapas[i, j, k] = 1;
                                                break;                                        
                                        }
                                    }
                                    break;
                                // i = 12 ends with datosMapas[12,0,0] = 1 and datosMapas[12,0,1] =
                                // 0.
                                case (12): //pasadizoSurMuroIzq
                                    if (k < 2)
                                    {
                                        switch (k)
                                        {
                                            case 0: //HablarConJorge
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 1: //SegundoHablarConJorge
                                                datosMapas[i, j, k] = 0;
                                                break;                                        
                                        }
                                    }
                                    break;
                                case (13): //pasadizoSurMuroDer
                                    if (k < 1)
                                    {
                                        switch (k)
                                        {
                                            case 0: //HablarConFrancisco
                                                datosMapas[i, j, k] = 1;
                                                break;                                      
                                        }
                                    }
                                    break;
                                // i = 14 ends as 1, 0, 1 for k = 0 to 2.
                                case (14): //bodegaRuinas
                                    if (k < 3)
                                    {
                                        switch (k)
                                        {
                                            case 0: //PrimeraVisitaBodegaRuinas
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 1: //PrimerBarrilDestruidoRuinas
                                                datosMapas[i, j, k] = 0;
                                                break;
                                            case 2: //AbrirPuerta
                                                datosMapas[i, j, k] = 1;
                                                break;                                           
                                        }
                                    }
                                    break;
                                // i = 15 also has three entries, but the zero is at k = 2: 1, 1,
                                // 0.
                                case (15): //bodegaRuinas2
                                    if (k < 3)
                                    {
                                        switch (k)
                                        {
                                            case 0: //PrimeraComunicaciónRuinas2
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 1: //MensajeAconsejandoJorge
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 2: //AbrirArmario
                                                datosMapas[i, j, k] = 0;
                                                break;
                                        }
                                    }
                                    break;
                                case (16): //bodegaRuinas3
                                    if (k < 3)
                                    {
                                        switch (k)
                                        {
                                            case 0: //PrimeraVisitaRuinas3
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 1: //PrimerObjetoMacabroRuinas3
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 2: //PrimeraVisitaNecrofiloRuinas3
                                                datosMapas[i, j, k] = 1;
                                                break;                                        
                                        }
                                    }
                                    break;
                            
                                case (17): //Atico  
                                    if (k < 1)
                                    {
                                        switch (k)
                                        {
                                            case 0: //PrimeraVisitaAtico
                                                datosMapas[i, j, k] = 1;
                                                break;                                      
                                        }
                                    }
                                    break;

                                // i = 18 gets 1, 1, 0, 1 for k = 0 to 3. For example,
                                // datosMapas[18,0,2] ends as 0, while datosMapas[18,1,2] in the
                                // next category ends as 1.
                                case (18): //claustro
                                    if (k < 4)
                                    {
                                        switch (k)
                                        {
                                            case 0: //VisionGeneralClaustro
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 1: //BajarAClaustro
                                                datosMapas[i, j, k] = 1;                                               
                                                break;
                                            case 2: //PuertaPequeñaClaustro
                                                datosMapas[i, j, k] = 0;
                                                break;
                                            case 3: //PrimeraComunicacionVerductugoClaustro
                                                datosMapas[i, j, k] = 1;
                                                break;
                                        }
                                    }
                                    break;
                          
                                case (19): //pasadizo1claustro
                                    if (k < 2)
                                    {
                                        switch (k)
                                        {
                                            case 0: //PrimeraVisitaPasadizo1
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 1: //AbrirPuertaPasadizo1
                                                datosMapas[i, j, k] = 1;
                                                break;                                        
                                        }
                                    }
                                    break;
                                // Labels 20 and 21 write nothing, like the other empty labels.
                                case (20): //cocina
                                    break;
                                case (21): //comedor
                                    break;
                             
                                case (22): //molino
                                    if (k < 1)
                                    {
                                        switch (k)
                                        {
                                            case 0: //PrimeraVisitaMolino
                                                datosMapas[i, j, k] = 1;
                                                break;                                           
                                        }
                                    }
                                    break;
                                case (23): //pasillosMolino
                                    break;

                                case (24): //molino2
                                    if (k < 1)
                                    {
                                        switch (k)
                                        {
                                            case 0: //PrimerContactoMolinoDos
                                                datosMapas[i, j, k] = 1;
                                                break;                                       
                                        }
                                    }
                                    break;
                                case (25): //pasillosMolino2
                                    break;
                                // i = 26 sets all three of its entries to 1.
                                case (26): //refugioMolino
                                    if (k < 3)
                                    {
                                        switch (k)
                                        {
                                            case 0: //PasarPorRefugioMolino
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 1: //EnfrentamientoJuanCalvario
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 2: //AccederAPasadizosMolino
                                                datosMapas[i, j, k] = 1;
                                                break;   
                                        }
                                    }
                                    break;
                                
                                // i = 27 gets 1, 0, 1, 1 for k = 0 to 3.
                                case (27): //pasadizosMolino
                                    if (k < 4)
                                    {
                                        switch (k)
                                        {
                                            case 0: //PrimeraVisitaMalPajarillo
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 1: //MalPajarilloCambioDeIdea
                                                datosMapas[i, j, k] = 0;
                                                break;
                                            case 2: //AccesoAVerduguillo
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 3: //MatarPrimerVerduguillo
                                                datosMapas[i, j, k] = 1;
                                                break;
                                        }
                                    }
                                    break;
                                case (28): //patioMolino
                                    if (k < 2)
                                    {
                                        switch (k)
                                        {
                                            case 0: //AbrirPortonPatioMolino
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 1: //MatarVariosMonjesEnPatio
                                                datosMapas[i, j, k] = 0;
                                                break;     
                                        }
                                    }
                                    break;
                                case (29): //patioFinalMolino
                                    if (k < 2)
                                    {
                                        switch (k)
                                        {
                                            case 0: //VisionGeneralPatioMolino
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 1: //Interactuar
                                                datosMapas[i, j, k] = 1;
                                                break;                                       
                                        }
                                    }
                                    break;
                                // i = 30 has 0 at k = 0 and 1 at k = 1, unlike i = 29, which has 1
                                // in both.
                                case (30): //torreMolino
                                    if (k < 2)
                                    {
                                        switch (k)
                                        {
                                            case 0: //VisionGeneralTorreMolino
                                                datosMapas[i, j, k] = 0;
                                                break;
                                            case 1: //Interactuar
                                                datosMapas[i, j, k] = 1;
                                                break;                                         
                                        }
                                    }
                                    break;                              
                                case (31): //benedictino
                                    break;

                                case (32): //principioPasadizoSecreto
                                    if (k < 1)
                                    {
                                        switch (k)
                                        {
                                            case 0: //PrimeraBajadaAPasadizo
                                                datosMapas[i, j, k] = 1;
                                                break;                                       
                                        }
                                    }
                                    break;
                                case (33): //pasadizoSecreto1
                                    if (k < 1)
                                    {
                                        switch (k)
                                        {
                                            case 0: //PrimeraVisitaPasadizo
                                                datosMapas[i, j, k] = 1;
                                                break;                                        
                                        }
                                    }
                                    break;
                                // Labels 34 to 37 leave their first-category entries unchanged.
                                case (34): //pasadizosConevento
                                    break;
                                case (35): //bodegaConevento
                                    break;
                                case (36): //viaDelConevento
                                    break;
                                case (37): //cementerio
                                    break;
                                case (38): //ctmConevento
                                    if (k < 1)
                                    {
                                        switch (k)
                                        {
                                            case 0: //PrimeraBajadaCTM
                                                datosMapas[i, j, k] = 1;
                                                break;                                        
                                        }
                                    }
                                    break;
                                // i = 39 sets k = 0, 1 and 2 all to 1.
                                case (39): //ctmConevento2
                                    if (k < 3)
                                    {
                                        switch (k)
                                        {
                                            case 0: //PrimeraActivacionInvocador
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 1: //MapaModificable
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 2: //InicioDefraudado
                                                datosMapas[i, j, k] = 1;
                                                break;                                     
                                        }
                                    }
                                    break;
                                // i = 40 gets 1 at k = 0 and 0 at k = 1.
                                case (40): //metafisico1Conevento
                                    if (k < 2)
                                    {
                                        switch (k)
                                        {
                                            case 0: //PrimeraBajadaMetafisico
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 1: //PrimerExtintor
                                                datosMapas[i, j, k] = 0;
                                                break;                                       
                                        }
                                    }
                                    break;
                                case (41): //metafisico2Conevento
                                    if (k < 1)
                                    {
                                        switch (k)
                                        {
                                            case 0: //PrimeraBajadaMetafisico2
                                                datosMapas[i, j, k] = 1;
                                                break;                                        
                                        }
                                    }
                                    break;
                                // Labels 42 to 45 leave their entries unchanged.
                                case (42): //metafisico3Conevento
                                    break;
                                case (43): //metafisico4Conevento
                                    break;
                                case (44): //metafisico5Conevento
                                    break;
                                case (45): //metafisicoBossConevento
                                    break;
                                case (46): //capillaConevento
                                    if (k < 1)
                                    {
                                        switch (k)
                                        {
                                            case 0: //PrimeraVisitaCapilla
                                                datosMapas[i, j, k] = 1;
                                                break;                                       
                                        }
                                    }
                                    break;
                                case (47): //campanario
                                    break;
                                case (48): //cuartoDeTorturas
                                    break;
                                // i = 49 sets three entries, all to 1.
                                case (49): //puentePlayaInicio
                                    if (k < 3)
                                    {
                                        switch (k)
                                        {
                                            case 0: //PrimerSalto
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 1: //PrimerEncuentroMonjesDeFrente
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 2: //EmpezarAusencia
                                                datosMapas[i, j, k] = 1;
                                                break;                                      
                                        }
                                    }
                                    break;
                                case (50): //puertaVenturaPlaya
                                    if (k < 2)
                                    {
                                        switch (k)
                                        {
                                            case 0: //PrimeraBajadaPlaya
                                                datosMapas[i, j, k] = 1;
                                                break;
                                            case 1: //ExploracionSuspensionPlaya
                                                datosMapas[i, j, k] = 1;
                                                break;                                      
                                        }
                                    }
                                    break;
                                case (51): //puertaDesfortuna
                                    if (k < 1)
                                    {
                                        switch (k)
                                        {
                                            case 0: //CruzarPuertaDesfortuna
                                                datosMapas[i, j, k] = 1;
                                                break;                                       
                                        }
                                    }
                                    break;
                                case (52): //playaDesamparada
                                    break;
                                case (53): //playaPreBoss
                                    if (k < 1)
                                    {
                                        switch (k)
                                        {
                                            case 0: //PrimeraSubidaAPreBoss
                                                datosMapas[i, j, k] = 1;
                                                break;                                        
                                        }
                                    }
                                    break;
                                // i = 54 is the only single-entry block that starts at 0:
                                // datosMapas[54,0,0] = 0.
                                case (54): //playaPreBoss2
                                    if (k < 1)
                                    {
                                        switch (k)
                                        {
                                            case 0: //ExploracionPreBoss
                                                datosMapas[i, j, k] = 0;
                                                break;                                      
                                        }
                                    }
                                    break;
                                case (55): //playaBoss
                                    if (k < 1)
                                    {
                                        switch (k)
                                        {
                                            case 0: //EntraEnPreBoss
                                                datosMapas[i, j, k] = 1;
                                                break;                                      
                                        }
                                    }
                                    break;
                                // i = 56 sets both of its entries to 1.
                                case (56): //playaBarcoBoss
                                    if (k < 2)
                                    {
                                        switch (k)
                                        {
                                            case 0: //EscapadaEntreElGirDelBarco
                                                datosMapas[i, j, k] = 1;
                                                break;                                            
                                            case 1: //EncuentroConElBossPlaya                                          
                                                datosMapas[i, j, k] = 1;
                                                break;                                     
                                        }
                                    }
                                    break;
                                // Label 57 is the highest, and its block sets datosMapas[57,0,0] =
                                // 1.
                                case (57): //casaPlaya
                                    if (k < 1)
                                    {
                                        switch (k)
                                        {
                                            case 0: //PrimeraVisionCasaPlaya
                                                datosMapas[i, j, k] = 1;
                                                break;                                       
                                        }
                                    }
                                    break;
                            }
                        }
                        // This break ends the j = 0 case once every k for the current i has been
                        // handled.
                        break;
                    // The second category is set to 1 for every k and every i, including indices
                    // with no first-category label; for example, datosMapas[65,1,19] = 1.
                    case 1: //Slots
                        for (var k = 0; k < datosMapas.GetLength(2); k++) 
                        {
                            datosMapas[i, j, k] = 1;
                        }
                        break;
                    // The third, fourth and fifth categories are reset to 0 for every k, which
                    // clears anything a loaded file had stored in them.
                    case 2: //Voces
                        for (var k = 0; k < datosMapas.GetLength(2); k++) 
                        {
                            datosMapas[i, j, k] = 0;
                        }
                        break;
                    case 3: //Mensajes
                        for (var k = 0; k < datosMapas.GetLength(2); k++) 
                        {
                            datosMapas[i, j, k] = 0;
                        }
                        break;
                    // j = 4 is the last category the loops visit; on a fresh component it covers
                    // 70×20 = 1400 entries, all set to 0.
                    case 4: //Checkpoints
                        for (var k = 0; k < datosMapas.GetLength(2); k++) 
                        {
                            datosMapas[i, j, k] = 0;
                        }
                        break;
                } 
            }
        } 
        // Writes the defaults to rutaArchivo straight away: from cargar's missing-file path this
        // creates the file, and otherwise it overwrites the existing save.
        guardar();
    }
}

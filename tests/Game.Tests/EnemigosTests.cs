using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Jobs 8, 12, 38, 39, 40 and 41: shooting, taking damage, the enemies.
public class EnemigosTests : PruebaJuego
{
    const int Mapa = 28;
    GameObject jugador;
    movAnimRbdy mov;

    static ControlPersistencia CP => ControlPersistencia.controlPersistencia;
    static GestorEscena GE => GameObject.Find("GestorEscena").GetComponent<GestorEscena>();

    /// <summary>
    /// The save data (antes), the player as scene 0 holds it, then the map loaded as the game loads
    /// it, built with its pieces (the enemies, in slot order); 2.5 s run, by when the map's enemies
    /// are no longer paused.
    /// </summary>
    void Preparar(Action<ControlPersistencia> antes, Func<Transform, EnemyManager[]> piezas, float segundos = 2.5f)
    {
        ControlPersistencia cp = NuevoControl();
        antes?.Invoke(cp);
        Anfitrion.Construir(() => jugador = Escenas.ConstruirJugador());
        mov = jugador.GetComponent<movAnimRbdy>();
        Anfitrion.constructorEscenas = i =>
        {
            if (i != Mapa) return;
            GameObject m = Escenas.ConstruirMapa(i);
            m.GetComponent<GestorEscena>().enemigosMapa = piezas(m.transform);
        };
        SceneManager.LoadScene(Mapa);
        Anfitrion.Segundos(segundos);
    }

    static void CampoSiHay(object o, string nombre, object valor)
    {
        if (o.GetType().GetField(nombre, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null) Inspector(o, nombre, valor);
    }

    static readonly AudioClip[] Sonidos = new[] { "FlechazoCuerpo", "ExplosionFlecha", "GoreMonstruos", "DogDie", "DogAttack", "DogStand",
        "PrisionerAttack", "PrisionerDie", "PrisionerGetDamage", "RecibirDanoBoss", "DerribarBoss" }.Select(Escenas.Clip).ToArray();

    /// <summary>
    /// An enemy as a map holds it: on the root its AI (TIA) and damage receiver (TRA), EnemyManager,
    /// EfectosBoss, sonidos, animator, rigidbody, agent and detection trigger; children 0 the body
    /// (tag Enemigo, layer 19), 1 the mesh, 2 the hitbox (AtaqueEspectro, the AI's colManos),
    /// 3 the four effects, 4 the burst (off) with its light, 5 the shadow.
    /// </summary>
    static TRA Enemigo<TIA, TRA>(string nombre, Transform padre, Vector3 pos, int vida, int danio)
        where TIA : MonoBehaviour where TRA : DamageManager
    {
        GameObject e = Escenas.Objeto(nombre, padre, pos);
        SphereCollider deteccion = e.AddComponent<SphereCollider>();
        deteccion.isTrigger = true;
        deteccion.radius = 6;
        if (typeof(TIA).GetField("agent") != null) e.AddComponent<NavMeshAgent>();
        e.AddComponent<Animator>();
        e.AddComponent<Rigidbody>();
        e.AddComponent<AudioSource>().playOnAwake = false;
        e.AddComponent<sonidos>().listaSonidos = Sonidos;
        EfectosBoss efectos = e.AddComponent<EfectosBoss>();
        e.AddComponent<EnemyManager>();
        TIA ia = e.AddComponent<TIA>();
        TRA ra = e.AddComponent<TRA>();
        Transform t = e.transform;

        GameObject cuerpo = Escenas.Objeto("Cuerpo", t, new Vector3(0, 1, 0));
        cuerpo.tag = "Enemigo";
        cuerpo.layer = 19;
        Collider colCuerpo = cuerpo.AddComponent<CapsuleCollider>();
        Escenas.Objeto("Malla", t).AddComponent<SkinnedMeshRenderer>();
        GameObject golpe = Escenas.Objeto("Golpe", t, new Vector3(0, 1, 0.8f));
        BoxCollider colGolpe = golpe.AddComponent<BoxCollider>();
        colGolpe.isTrigger = true;
        golpe.AddComponent<MeshRenderer>();
        if (typeof(TIA) != typeof(BossIA))
        {
            golpe.AddComponent<AtaqueEspectro>().damageAmount = danio;
        }
        Transform ef = Escenas.Objeto("Efectos", t).transform;
        efectos.particulas = Enumerable.Range(0, 4).Select(i => Escenas.Objeto("Efecto" + i, ef).AddComponent<ParticleSystem>()).ToArray();
        GameObject explosion = Escenas.Objeto("Explosion", t);
        Transform luz = Escenas.Objeto("Luz", explosion.transform).transform;
        explosion.SetActive(false);
        Escenas.Objeto("Sombra", t).AddComponent<MeshRenderer>();

        Inspector(ia, "colManos", colGolpe);
        Inspector(ra, "vida", vida);
        CampoSiHay(ra, "collidersCuerpo", new[] { colCuerpo });
        CampoSiHay(ra, "explosionEnemigo", explosion);
        CampoSiHay(ra, "luzExplosion", luz);
        return ra;
    }

    static void Pulsar(string boton)
    {
        GameObject go = GameObject.Find("Interfaz/CanvasAccionesPj/PanelAccionesPj/" + boton);
        ExecuteEvents.Puntero(go, EventTriggerType.PointerDown, new PointerEventData());
        Anfitrion.Fotogramas(1);
        ExecuteEvents.Puntero(go, EventTriggerType.PointerUp, new PointerEventData());
    }

    /// <summary>
    /// The fire button, then the shot clip's animation event; the projectile it spawns hits the
    /// collider given (the collision the physics engine would send).
    /// </summary>
    Flechas Disparar(Collider blanco)
    {
        int antes = UnityEngine.Object.FindObjectsOfType<Flechas>().Length;
        Pulsar("B_Disparar");
        mov.apuntarDisparar();
        Flechas[] flechas = UnityEngine.Object.FindObjectsOfType<Flechas>();
        Assert.Equal(antes + 1, flechas.Length);
        Flechas f = flechas.Last();
        Anfitrion.Fotogramas(1);
        Anfitrion.Mensaje(f.gameObject, "OnCollisionEnter", new Collision
        {
            gameObject = blanco.gameObject, collider = blanco,
            contacts = new[] { new ContactPoint { point = blanco.bounds.center } }
        });
        Anfitrion.Fotogramas(1);
        return f;
    }

    static Collider Cuerpo(Component enemigo) => enemigo.transform.Find("Cuerpo").GetComponent<Collider>();
    static bool Sonado(GameObject go, string clip) => go.GetComponent<AudioSource>().reproducidos.Any(c => c != null && c.name == clip);

    // Job 8
    [Fact]
    public void BallestaPistolaYFusilApuntanDisparanYGastanSuMunicion()
    {
        RecibirAtaquesPerro perro = null;
        Preparar(cp =>
        {
            cp.armaActiva = 1;
            cp.municionFlechas = 3;
            cp.municionPolicia = 2;
            cp.municionFusil = 1;
        }, mapa =>
        {
            perro = Enemigo<PerroIA, RecibirAtaquesPerro>("Perro", mapa, new Vector3(3, 0, 8), 100, 10);
            return new[] { perro.GetComponent<EnemyManager>() };
        });
        Text municion = GameObject.Find("Interfaz/CanvasAccionesPj/PanelAccionesPj/B_Disparar/TextoMunicion").GetComponent<Text>();

        // Aiming turns the player to the nearest enemy and shows the sight and the ammo.
        Pulsar("B_Apuntar");
        Anfitrion.Fotogramas(1);
        Assert.True(mov.apuntando);
        Assert.True(municion.enabled);
        Assert.Equal(0f, Vector3.Angle(jugador.transform.forward, new Vector3(3, 0, 4)), 1);

        // An arrow: the dog is hurt (its hit effect plays), one arrow spent, in the save data too.
        Disparar(Cuerpo(perro));
        Assert.Equal(75, perro.vida);
        Assert.True(perro.GetComponent<EfectosBoss>().particulas[0].isPlaying);
        Assert.Equal(2, CP.municionFlechas);
        Assert.Equal("2", municion.text);

        // The pistol (as its item equips it): a bullet, and its own ammo spent.
        mov.switchWeapon(2);
        Disparar(Cuerpo(perro));
        Assert.Equal(55, perro.vida);
        Assert.Equal(1, CP.municionPolicia);
        Assert.Equal(2, CP.municionFlechas);

        // The rifle's last round; then its fire button plays the empty sound and the shot's
        // event, if it comes, fires and spends nothing.
        mov.switchWeapon(3);
        Disparar(Cuerpo(perro));
        Assert.Equal(25, perro.vida);
        Assert.Equal(0, CP.municionFusil);
        Pulsar("B_Disparar");
        mov.apuntarDisparar();
        Assert.True(Sonado(jugador, "SinFlechas"));
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Flechas>());
        Assert.Equal(0, CP.municionFusil);
        Assert.Equal(1, CP.municionPolicia);
    }

    // Job 12
    [Fact]
    public void LosGolpesBajanLaVidaYALaMuerteLaPartidaTermina()
    {
        RecibirAtaquesPerro perro = null;
        GameObject pendulo = null;
        Preparar(null, mapa =>
        {
            perro = Enemigo<PerroIA, RecibirAtaquesPerro>("Perro", mapa, new Vector3(0, 0, 7), 100, 30);
            pendulo = Escenas.Objeto("Cuchilla", mapa, new Vector3(0, 1, 4));
            pendulo.AddComponent<BoxCollider>().isTrigger = true;
            pendulo.AddComponent<DamagePendulum>();
            return new[] { perro.GetComponent<EnemyManager>() };
        });
        Collider capsula = jugador.GetComponent<CapsuleCollider>();
        Image barra = GameObject.Find("Interfaz/CanvasAccionesPj/PanelAccionesPj/BarraVida").GetComponent<Image>();
        Assert.Equal(0.8f, barra.fillAmount, 3);

        // The dog's bite (its hitbox, on while it attacks) takes 30.
        Anfitrion.Mensaje(perro.gameObject, "OnTriggerEnter", capsula);
        Anfitrion.Fotogramas(2);
        BoxCollider golpe = perro.transform.Find("Golpe").GetComponent<BoxCollider>();
        Assert.True(golpe.enabled);
        Anfitrion.Mensaje(golpe.gameObject, "OnTriggerEnter", capsula);
        Assert.Equal(70, mov.vida);
        Assert.Equal(70, CP.vidaPersonaje);
        Assert.Equal(0.56f, barra.fillAmount, 3);
        Assert.False(mov.muerto);

        // A pendulum blade takes 110: the player dies, the death screen shows, then game over.
        Anfitrion.Mensaje(pendulo, "OnTriggerEnter", capsula);
        Assert.True(mov.muerto);
        Assert.True(mov.pausarEnemigos);
        Canvas muerte = GameObject.Find("Interfaz/CanvasMuertePersonaje").GetComponent<Canvas>();
        Anfitrion.Segundos(4);
        Assert.True(muerte.enabled);
        Assert.Equal(Mapa, SceneManager.GetActiveScene().buildIndex);
        Anfitrion.Segundos(6);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("cargada 0 " + SceneManager.GetActiveScene().name, Anfitrion.registro);
        Assert.Null(UnityEngine.Object.FindObjectOfType<ControlPersistencia>());
        Assert.False(jugador);
    }

    /// <summary>The map loaded again (continue from its start), 2.5 s run.</summary>
    static void CargarDeNuevo()
    {
        GE.gce.cargarEscenaInicial();
        Anfitrion.Segundos(2.5f);
    }

    // Job 38
    [Fact]
    public void ElPerroDetectaAtacaYMuertoNoVuelve()
    {
        RecibirAtaquesPerro perro = null;
        Preparar(cp => { cp.armaActiva = 1; cp.municionFlechas = 2; }, mapa =>
        {
            perro = Enemigo<PerroIA, RecibirAtaquesPerro>("Perro", mapa, new Vector3(0, 0, 7), 50, 30);
            return new[] { perro.GetComponent<EnemyManager>() };
        });
        PerroIA ia = perro.GetComponent<PerroIA>();
        BoxCollider golpe = perro.transform.Find("Golpe").GetComponent<BoxCollider>();

        // In reach but not yet aware of the player: it waits.
        Assert.True(ia.agent.isStopped);
        Assert.False(golpe.enabled);

        // The player enters its trigger: it chases and bites.
        Anfitrion.Mensaje(perro.gameObject, "OnTriggerEnter", jugador.GetComponent<Collider>());
        Anfitrion.Fotogramas(2);
        Assert.False(ia.agent.isStopped);
        Assert.Equal(jugador.transform.position, ia.agent.destination);
        Assert.True(ia.anim.GetBool("Atacar"));
        Assert.True(golpe.enabled);
        Assert.True(Sonado(perro.gameObject, "DogAttack"));

        // Two arrows kill it: recorded in its cell, and it no longer acts.
        Pulsar("B_Apuntar");
        Disparar(Cuerpo(perro));
        Disparar(Cuerpo(perro));
        Assert.Equal(1, CP.datosMapas[Mapa, 4, 0]);
        Assert.True(perro.GetComponent<EnemyManager>().enemigoMuerto);
        Assert.False(ia.enabled);
        Assert.False(ia.agent.enabled);

        // The map again: the dog is gone.
        GameObject muerto = perro.gameObject;
        CargarDeNuevo();
        Assert.False(muerto);
        Assert.NotSame(muerto, GE.enemigosMapa[0].gameObject);
        Assert.False(GE.enemigosMapa[0].gameObject.activeSelf);
    }

    // Job 39, with the explosive arrow of job 8
    [Fact]
    public void LaFlechaExplosivaMataAlPrisioneroDaniaASuRadioYElMuertoNoVuelve()
    {
        RecibirAtaquesPrisionero preso = null;
        RecibirAtaquesPerro cerca = null, lejos = null;
        Preparar(cp =>
        {
            cp.armaActiva = 1;
            cp.flechasActivas = 1;
            cp.municionFlechasExplosivas = 1;
        }, mapa =>
        {
            preso = Enemigo<PrisioneroIA, RecibirAtaquesPrisionero>("Prisionero", mapa, new Vector3(0, 0, 9), 50, 20);
            cerca = Enemigo<PerroIA, RecibirAtaquesPerro>("PerroCerca", mapa, new Vector3(2, 0, 11), 100, 30);
            lejos = Enemigo<PerroIA, RecibirAtaquesPerro>("PerroLejos", mapa, new Vector3(0, 0, 20), 100, 30);
            return new DamageManager[] { preso, cerca, lejos }.Select(e => e.GetComponent<EnemyManager>()).ToArray();
        });

        // The arrow sticks in the prisoner, which notices the player; 2 s later the burst, then
        // the blast hurts every enemy within 5 m.
        Pulsar("B_Apuntar");
        Flechas flecha = Disparar(Cuerpo(preso));
        Assert.Equal(0, CP.municionFlechasExplosivas);
        Assert.True(preso.GetComponent<PrisioneroIA>().detectarJugador);
        Assert.Equal(50, preso.vida);
        Anfitrion.Segundos(2);
        EfectosBoss efectos = preso.GetComponent<EfectosBoss>();
        Assert.All(efectos.particulas.Skip(1), p => Assert.True(p.isPlaying));
        Anfitrion.Segundos(1);
        Assert.False(flecha);
        Assert.True(preso.vida <= 0);
        Assert.Equal(40, cerca.vida);
        Assert.Equal(100, lejos.vida);
        Assert.True(Sonado(preso.gameObject, "GoreMonstruos"));
        Assert.False(Sonado(preso.gameObject, "PrisionerDie"));
        Assert.True(preso.transform.Find("Explosion").gameObject.activeSelf);
        Assert.Equal(new[] { 1, 0, 0 }, new[] { CP.datosMapas[Mapa, 4, 0], CP.datosMapas[Mapa, 4, 1], CP.datosMapas[Mapa, 4, 2] });

        // The map again: the prisoner is gone, the dogs are back.
        CargarDeNuevo();
        Assert.Equal(new[] { false, true, true }, GE.enemigosMapa.Select(e => e.gameObject.activeSelf).ToArray());
    }

    /// <summary>
    /// The stalker boss prefab: an enemy whose root capsule folds when knocked down, the hand
    /// hitbox (tag golpeMano, its colManos) and the back one (tag golpeEspalda), each with
    /// Ataques, and the items it drops in turn.
    /// </summary>
    static RecibirAtaquesBoss Boss(Transform padre, params AccionesInventario[] drops)
    {
        RecibirAtaquesBoss ra = Enemigo<BossIA, RecibirAtaquesBoss>("Boss", padre, Vector3.zero, 100, 0);
        CapsuleCollider capsula = ra.gameObject.AddComponent<CapsuleCollider>();
        capsula.center = new Vector3(0, 1, 0);
        capsula.height = 2;
        GameObject mano = ra.transform.Find("Golpe").gameObject;
        mano.tag = "golpeMano";
        Ataques agarre = mano.AddComponent<Ataques>();
        agarre.damageAmount = 20;
        agarre.z = 0.5f;
        GameObject espalda = Escenas.Objeto("Espalda", ra.transform, new Vector3(0, 1.2f, 0.5f));
        espalda.tag = "golpeEspalda";
        espalda.AddComponent<BoxCollider>().isTrigger = true;
        espalda.AddComponent<Ataques>().damageAmount = 25;
        Inspector(ra, "itemsDrop", drops);
        return ra;
    }

    static AccionesInventario Item(Transform padre, string nombre)
    {
        GameObject go = Escenas.Objeto(nombre, padre);
        go.tag = "ObjetoInventario";
        go.AddComponent<BoxCollider>().isTrigger = true;
        go.AddComponent<Rigidbody>().isKinematic = true;
        go.AddComponent<AudioSource>().playOnAwake = false;
        Medicamentos item = go.AddComponent<Medicamentos>();
        item.nombreObjeto = nombre;
        return item;
    }

    /// <summary>The map holding the boss prefab and its spawn point, distancia ahead of the player.</summary>
    void PrepararBoss(Action<ControlPersistencia> antes, float distancia)
    {
        Preparar(antes, mapa =>
        {
            GestorEscena ge = mapa.GetComponent<GestorEscena>();
            Transform prefabs = Escenas.Objeto("Prefabs", mapa).transform;
            prefabs.gameObject.SetActive(false);
            ge.boss = Boss(prefabs, Item(prefabs, "Botiquin"), Item(prefabs, "Llave")).transform;
            ge.posicionInvoBoss = Escenas.Objeto("PosicionBoss", mapa, new Vector3(0, 0, 4 + distancia)).transform;
            ge.escenaBossEmpezando = true;
            return new EnemyManager[0];
        }, 1);
    }

    // Job 40
    [Fact]
    public void ElAcosadorApareceVieneYEstrangula()
    {
        PrepararBoss(null, 1.9f);
        Collider capsula = jugador.GetComponent<CapsuleCollider>();

        // The map's roll (new game: 100%) spawns it at its point, with the danger music; it waits
        // while the map's enemies are paused, then comes at the player and reaches out.
        Transform boss = GE.bossInstancia;
        BossIA ia = boss.GetComponent<BossIA>();
        Assert.Same(GE.ga, ia.gestorAudios);
        Assert.Equal("DangerActivation", UnityEngine.Audio.AudioMixerSnapshot.ultimo.name);
        Assert.Equal(new Vector3(0, 0, 5.9f), boss.position);
        Anfitrion.Segundos(1.5f);
        Assert.True(Vector3.Distance(boss.position, jugador.transform.position) < 1.5f);
        Assert.True(ia.anim.GetBool("alcanzar"));
        Assert.True(ia.colManos.enabled);

        // The hand catches the player ("alcanzar") and holds it; the bite from behind
        // ("atrapando", whose clip turns the back hitbox on) takes 25.
        ia.anim.estado = "alcanzar";
        Anfitrion.Mensaje(ia.colManos.gameObject, "OnTriggerEnter", capsula);
        Anfitrion.Fotogramas(2);
        Assert.True(ia.estrangulando);
        Assert.True(mov.restringirMov);
        Assert.True(mov.anim.GetBool("estrangulando"));
        Transform mano = ia.colManos.transform;
        Assert.Equal(mano.position + mano.forward * 0.5f, jugador.transform.position);
        ia.anim.estado = "atrapando";
        GameObject espalda = boss.Find("Espalda").gameObject;
        espalda.GetComponent<BoxCollider>().enabled = true;
        Anfitrion.Mensaje(espalda, "OnTriggerEnter", capsula);
        Assert.Equal(75, mov.vida);

        // Let go after 3.65 s; the fall's animation event gives control back.
        Anfitrion.Segundos(3.7f);
        Assert.False(ia.estrangulando);
        Assert.False(mov.restringirMov);
        mov.posCaidaEstrangulacion();
        Anfitrion.Segundos(2.1f);
        Assert.False(mov.pausarEnemigos);
    }

    // Job 40: knock-downs, death and drop
    [Fact]
    public void ElAcosadorCaeEnSusUmbralesYMuertoSueltaElSiguienteObjetoSinMoverse()
    {
        PrepararBoss(cp =>
        {
            cp.armaActiva = 1;
            cp.municionFlechas = 4;
            cp.indexBossItemDrop = 1;
        }, 20);
        Anfitrion.Segundos(1.5f);
        Transform boss = GE.bossInstancia;
        BossIA ia = boss.GetComponent<BossIA>();
        RecibirAtaquesBoss ra = boss.GetComponent<RecibirAtaquesBoss>();
        Collider cuerpo = Cuerpo(ra);

        // Arrows as it comes: down at 70% of its health, still while down, then up and coming.
        Pulsar("B_Apuntar");
        Disparar(cuerpo);
        Assert.False(ia.doblegado);
        Disparar(cuerpo);
        Assert.Equal(50, ra.vida);
        Assert.True(ia.doblegado);
        Vector3 caido = boss.position;
        Anfitrion.Segundos(5);
        Assert.Equal(caido, boss.position);
        Anfitrion.Segundos(0.5f);
        Assert.False(ia.doblegado);
        Assert.NotEqual(caido, boss.position);

        // Down again at 40%.
        Disparar(cuerpo);
        Assert.True(ia.doblegado);
        Anfitrion.Segundos(5.5f);

        // The last arrow kills it: the map's music again, a low chance of meeting it next time,
        // the next item of its list falls from it, and the body stays where it fell.
        Disparar(cuerpo);
        Assert.True(ia.anim.GetBool("morir"));
        Assert.Equal("JuegoNormal", UnityEngine.Audio.AudioMixerSnapshot.ultimo.name);
        Assert.Equal(10, CP.probInvocacionBoss);
        Assert.Equal(2, CP.indexBossItemDrop);
        AccionesInventario caido2 = UnityEngine.Object.FindObjectsOfType<AccionesInventario>().Single();
        Assert.Equal("Llave", caido2.nombreObjeto);
        Vector3 muerto = caido2.transform.position - Vector3.up * 2.7f;
        Anfitrion.Segundos(3);
        Assert.Equal(muerto, boss.position);
    }

    // Job 41
    [Fact]
    public void JefeDelLaboratorioBrujaYCriaturaPersiguenGolpeanYMueren()
    {
        RecibirAtaquesBossLab jefe = null;
        RecibirAtaquesBruja bruja = null;
        RecibirAtaquesCriatura criatura = null;
        Preparar(cp =>
        {
            cp.armaActiva = 3;
            cp.municionFusil = 3;
        }, mapa =>
        {
            jefe = Enemigo<BossLabIA, RecibirAtaquesBossLab>("JefeLaboratorio", mapa, new Vector3(-5.5f, 0, 4), 30, 15);
            Inspector(jefe, "ge", mapa.GetComponent<GestorEscena>());
            bruja = Enemigo<BrujaIA, RecibirAtaquesBruja>("Bruja", mapa, new Vector3(5, 0, 4), 30, 15);
            criatura = Enemigo<CriaturaIA, RecibirAtaquesCriatura>("Criatura", mapa, new Vector3(0, 0, 10), 30, 15);
            return new DamageManager[] { jefe, bruja, criatura }.Select(e => e.GetComponent<EnemyManager>()).ToArray();
        });
        Collider capsula = jugador.GetComponent<CapsuleCollider>();
        Func<Component, float> distancia = e => Vector3.Distance(e.transform.position, jugador.transform.position);
        Action<Component> golpea = e =>
        {
            BoxCollider golpe = e.transform.Find("Golpe").GetComponent<BoxCollider>();
            Assert.True(golpe.enabled, e.name);
            Anfitrion.Mensaje(golpe.gameObject, "OnTriggerEnter", capsula);
        };

        // The lab boss (switched on by its event) comes at once; the witch and the creature wait
        // for the player to enter their trigger.
        Assert.True(distancia(jefe) < 5.5f);
        Assert.Equal(5f, distancia(bruja), 3);
        Assert.Equal(6f, distancia(criatura), 3);
        Anfitrion.Mensaje(bruja.gameObject, "OnTriggerEnter", capsula);
        Anfitrion.Mensaje(criatura.gameObject, "OnTriggerEnter", capsula);

        // Each comes into reach and strikes; each blow takes 15.
        Anfitrion.Segundos(1.5f);
        Assert.True(distancia(criatura) <= 1.8f);
        golpea(criatura);
        Anfitrion.Segundos(1);
        Assert.True(distancia(bruja) <= 1.8f);
        Assert.True(distancia(jefe) <= 2.5f);
        golpea(bruja);
        golpea(jefe);
        Assert.Equal(55, mov.vida);

        // A rifle round kills each: recorded in its cell; the lab boss's death brings the map's
        // music back; the witch fades and is gone.
        Pulsar("B_Apuntar");
        foreach (DamageManager e in new DamageManager[] { jefe, bruja, criatura })
        {
            Disparar(Cuerpo(e));
        }
        Assert.Equal(new[] { 1, 1, 1 }, Enumerable.Range(0, 3).Select(j => CP.datosMapas[Mapa, 4, j]).ToArray());
        Assert.False(jefe.GetComponent<BossLabIA>().enabled);
        Assert.Equal("JuegoNormal", UnityEngine.Audio.AudioMixerSnapshot.ultimo.name);
        Assert.False(criatura.GetComponent<CriaturaIA>().agent.enabled);
        Anfitrion.Segundos(5);
        Assert.False(bruja);
    }
}

/*
 * Checks the save file's life cycle through ControlPersistencia. A first start writes a new game,
 * and values that are set and saved are read back by a fresh control after the host restarts on
 * the same folder. A second control is destroyed while the first stays the static instance. A file
 * holding a serialized object of another type makes the start throw SerializationException.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

// Job 2: the save file.
public class GuardadoTests : PruebaJuego
{
    [Fact]
    public void PrimerInicioEscribeUnaPartidaNueva()
    {
        // The folder starts empty, so the file can only come from the NuevoControl call that
        // follows.
        Assert.False(File.Exists(ArchivoGuardado));
        NuevoControl();
        Assert.True(File.Exists(ArchivoGuardado));

        // What the file holds, as the next start reads it.
        Anfitrion.Reiniciar(carpeta);
        ControlPersistencia cp = NuevoControl();
        Assert.Equal(13, cp.idInventario.Length);
        Assert.All(cp.idInventario, id => Assert.Equal(100, id));
        Assert.Equal(100, cp.vidaPersonaje);
        Assert.Equal(34, cp.numEscenaGuardado);
        Assert.Equal(100, cp.probInvocacionBoss);
        Assert.True(cp.iniciandoPartida);
    }

    [Fact]
    public void LoGuardadoEsLoQueLeeElSiguienteInicio()
    {
        ControlPersistencia cp = NuevoControl();
        cp.vidaPersonaje = 37;
        cp.datosMapas[5, 2, 3] = 1;
        cp.savesList.Add("Comedor");
        cp.guardar();

        Anfitrion.Reiniciar(carpeta);
        ControlPersistencia otro = NuevoControl();
        // NotSame shows the values were read from the file and not carried over by the old object.
        Assert.NotSame(cp, otro);
        Assert.Equal(37, otro.vidaPersonaje);
        Assert.Equal(1, otro.datosMapas[5, 2, 3]);
        Assert.Equal(new List<string> { "Comedor" }, otro.savesList);
    }

    [Fact]
    public void UnSegundoControlSeDestruyeYElPrimeroQueda()
    {
        ControlPersistencia primero = NuevoControl();
        ControlPersistencia segundo = NuevoControl();
        // Destroy takes effect at the end of a frame, and a destroyed UnityEngine.Object converts
        // to false.
        Anfitrion.Fotogramas(1);
        Assert.Same(primero, ControlPersistencia.controlPersistencia);
        Assert.True(primero);
        Assert.False(segundo);
    }

    [Fact]
    public void UnArchivoConOtroTipoSeRechaza()
    {
        using (FileStream f = File.Create(ArchivoGuardado))
        {
            // The stream is well formed, so the expected SerializationException must come from its
            // root type, a dictionary.
            new BinaryFormatter().Serialize(f, new Dictionary<string, int> { { "vida", 100 } });
        }
        Assert.Throws<SerializationException>(() => NuevoControl());
    }
}

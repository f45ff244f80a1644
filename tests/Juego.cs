using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from the example's scene, built anew.</summary>
public abstract class Juego
{
    protected Escena escena = new Escena();

    protected GameObject Find(string nombre) => escena.Find(nombre);

    protected T Find<T>(string nombre) => escena.Find(nombre).GetComponent<T>();

    protected float Y(string nombre) => Find(nombre).transform.localPosition.y;

    /// <summary>The sound clones of that prefab that are still playing.</summary>
    protected int Clones(string prefab) => Escena.Arbol(Find("Audio")).Count(o => o.name == prefab + "(Clone)");

    protected void Abrir_Menu() => escena.Key(KeyCode.Escape);

    protected void Opciones()
    {
        Abrir_Menu();
        escena.Click("Opciones");
        Host.Run(0.3f);
    }
}

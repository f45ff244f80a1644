/*
 * Defines a world asset made from the Mundos asset menu: name, size category, description, visited
 * and safe flags, map photo, sueniomap and loop flags, its effect assets, an event count and
 * camera bounds. Every field is set in the inspector and only read through getters.
 * menu_principal_personal shows most of them in its world panel each frame.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Mundo", menuName = "Mundos")]
public class Mundo : ScriptableObject
{
    /// <summary>
    /// Its ToString label is what the pause menu shows as the map size.
    /// </summary>
    public enum Tamanio_map
    {
        Pequeño,
        Medio,
        Grande
    }
    [Header("Basico")]
    [SerializeField]
    private string nombre;
    [SerializeField]
    private Tamanio_map tamaño_mapa;
    [SerializeField]
    [TextArea]
    private string descripcion;
    [SerializeField]
    private bool visitado;
    [SerializeField]
    private bool seguro;
    [SerializeField]
    private Texture foto_mapa;
    [SerializeField]
    private bool sueniomap;
    [SerializeField]
    private bool loop;


    [Header("efectos")]
    [SerializeField]
    private Efectos_scrptable[] efectos;

    [Header("eventos")]
    [SerializeField]
    private int eventos;

    /// <summary>
    /// Maximo and Minimo are the camera limits named by the header, as two 2D corners.
    /// </summary>
    [Header("tamaño hasta donde va la camara")]
    [SerializeField]
    private Vector2 Maximo;
    [SerializeField]
    private Vector2 Minimo;

    public string getnombre()
    {
        return nombre;
    }
    public Tamanio_map gettamaño_mapa()
    {
        return tamaño_mapa;
    }
    public string getdescripcion()
    {
        return descripcion;
    }
    public bool getvisitado()
    {
        return visitado;
    }
    public bool getseguro()
    {
        return seguro;
    }
    public Efectos_scrptable[] getefectos()
    {
        return efectos;
    }
    public int geteventos()
    {
        return eventos;
    }

    public Texture Getfotomapa()
    {
        return foto_mapa;
    }

    public Vector2 getMaximo()
    {
        return Maximo;
    }
    public Vector2 getMinimo()
    {
        return Minimo;
    }

    public bool getSueniomap()
    {
        return sueniomap;
    }

    public bool getloop()
    {
        return loop;
    }
}

/*
 * Defines an effect asset made from the Efectos asset menu: a name, a multiline description, an
 * item texture, a player sprite, a number and a util flag, all set in the inspector and read
 * through getters. Only agarrado can change at runtime, through setAgarrado.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Efecto", menuName = "Efectos")]
public class Efectos_scrptable : ScriptableObject
{
    [SerializeField]
    private string nombre;
    [SerializeField]
    [TextArea]
    private string descripcion;

    
    [SerializeField]
    private Texture sprite_objeto;
    [SerializeField]
    private Sprite sprite_player;
    
    [SerializeField]
    private float efecto_num;
    [SerializeField]
    private bool util;
    /// <summary>
    /// Not serialized, so the inspector doesn't save it with the asset; it is only changed by
    /// setAgarrado.
    /// </summary>
    private bool agarrado;

    public string getNombre()
    {
        return nombre;
    }
    public string getDescripcion()
    {
        return descripcion;
    }
   public Texture getTexture_Objeto()
    {
      return sprite_objeto;
       
    }
    public Sprite getSprite_Player()
    {
         return sprite_player;
    }
    public float getefecto()
    {
        return efecto_num;
    }
    public bool getUtil()
    {
        return util;
    }
    public bool getAgarrado()
    {
        return agarrado;
    }
    public void setAgarrado(bool agarrado)
    {
        this.agarrado = agarrado;
    }

}

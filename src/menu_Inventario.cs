using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inventory panel of the pause menu: one row per effect of the current world. The arrow keys move
/// the selector between the rows, Z dresses the player in the selected effect and X goes back to
/// the main panel.
/// </summary>
public class menu_Inventario : MonoBehaviour
{
    /// <summary>
    /// Selected row, counted from 1 at the top.
    /// </summary>
    private int casos = 1;
    private Player player;
    private bool focus = false;
    [SerializeField]
    private GameObject selector_inventario;
    [SerializeField]
    private GameObject panelprincipal;
    /// <summary>
    /// One Text per row, top to bottom; rows past the world's last effect stay empty.
    /// </summary>
    [SerializeField]
    private Text[] filas;
    [SerializeField]
    private Text descripcion;
    [SerializeField]
    private RawImage imagen;
    [SerializeField]
    private float move;

    [SerializeField]
    private Sonidos sonido;

    private menu_principal_personal selector_principal;

    private void Start()
    {
        selector_principal = panelprincipal.GetComponent<menu_principal_personal>();
        player = panelprincipal.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Player>();
    }

    private void Update()
    {
        Efectos_scrptable[] efectos = player.GetMundo().getefectos();
        for (int i = 0; i < filas.Length; i++)
        {
            filas[i].text = i < efectos.Length ? efectos[i].getNombre() : "";
        }
        descripcion.text = efectos[casos - 1].getDescripcion();
        imagen.texture = efectos[casos - 1].getTexture_Objeto();

        if (focus)
        {
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                if (casos == 1)
                {
                    sonido.Sonido(player.Getselector_negado_sonido(), player.transform.position, 1);
                }
                else
                {
                    selector_inventario.transform.localPosition = selector_inventario.transform.localPosition + new Vector3(0f, move, 0f);
                    sonido.Sonido(player.Getselector_normal_sonido(), player.transform.position, 1);
                    casos -= 1;
                }
            }
            else if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                if (casos == efectos.Length)
                {
                    sonido.Sonido(player.Getselector_negado_sonido(), player.transform.position, 1);
                }
                else
                {
                    selector_inventario.transform.localPosition = selector_inventario.transform.localPosition + new Vector3(0f, -move, 0f);
                    sonido.Sonido(player.Getselector_normal_sonido(), player.transform.position, 1);
                    casos += 1;
                }
            }

            if (Input.GetKeyDown(KeyCode.Z))
            {
                sonido.Sonido(player.Getaceptar_sonido(), player.transform.position, 1);
                player.temp = efectos[casos - 1].getSprite_Player();
            }
            if (Input.GetKeyDown(KeyCode.X))
            {
                panelprincipal.SetActive(true);
                focus = false;
                selector_principal.setfocus(true);
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Moves the selector back up one step per row above 1.
    /// </summary>
    public void Devolverselectorinicio()
    {
        for (int i = casos; i > 1; i--)
        {
            selector_inventario.transform.localPosition = selector_inventario.transform.localPosition + new Vector3(0f, move, 0f);
            casos -= 1;
        }
    }

    public void setfocus(bool j)
    {
        focus = j;
    }
    public bool getfocus()
    {
        return focus;
    }
}

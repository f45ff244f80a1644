/*
 * Runs the pause menu's main list with the arrow keys and Z while focus is set and no transition
 * is waiting. The selector moves by move between limit_up and limit_down, and casos counts the row
 * from 1 at the top. Row 1 opens the inventory panel and row 4 opens the exit panel; each hands
 * focus to that panel and deactivates this one. Rows 2 and 3 only play a denied sound. Every frame
 * it also copies the player's sprite and the current Mundo's details into a child panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class menu_principal_personal : MonoBehaviour
{
    /// <summary>
    /// Row under the selector, 1 at the top; it must stay in step with the selector's position.
    /// </summary>
    private int casos = 1;
    private bool focus = false;
    private GameObject menu;
    private Player player;
    private menu_salida selector_salida;
    private menu_Inventario selector_inventario;
    private GameObject mundo_referencia;

    [SerializeField]
    private GameObject selector;
    [SerializeField]
    private GameObject panelinventario;
    [SerializeField]
    private GameObject panelexit;
    [SerializeField]
    private  Image player_sprite_menu;

    [SerializeField]
    private float limit_up;
    [SerializeField]
    private float limit_down;
    [SerializeField]
    private float move;

    [SerializeField]
    private Sonidos sonido;

    private GameObject paneltransicion;

    private void Start()
    {
        // Assumes a fixed hierarchy: this object's parent is the menu, whose parent has the
        // Player.
        menu = transform.parent.gameObject;
        player = menu.transform.parent.gameObject.GetComponent<Player>();
        selector_salida = panelexit.GetComponent<menu_salida>();
        selector_inventario = panelinventario.GetComponent<menu_Inventario>();

        // The transition panel is taken to be the menu's last child.
        paneltransicion = menu.transform.GetChild(menu.transform.childCount - 1).gameObject;
        player_sprite_menu.sprite = player.temp;
        // The world panel is the third child of this object's third child; Update writes into its
        // children by index.
        mundo_referencia = gameObject.transform.GetChild(2).gameObject.transform.GetChild(2).gameObject;
    }

    // Update is called once per frame
    private void Update()
    {
        player_sprite_menu.sprite = player.temp;
        // Input is ignored while the player's transition wait is on, or while another panel holds
        // focus.
        if (!player.Gettransitions().Gettransitionwait() && focus)
        {
           
        if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                // Exact float equality: stepping by move from the start position has to land
                // exactly on limit_up and limit_down.
                if (selector.transform.localPosition.y == limit_up)
                {
                    sonido.Sonido(player.Getselector_negado_sonido(), player.transform.position, 1);

                }
                else
                {
                    selector.transform.localPosition = selector.transform.localPosition + new Vector3(0f, move, 0f);
                    sonido.Sonido(player.Getselector_normal_sonido(), player.transform.position, 1);
                    casos -= 1;
                }
            }
            else if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                if (selector.transform.localPosition.y == limit_down)
                {

                    sonido.Sonido(player.Getselector_negado_sonido(), player.transform.position, 1);
                }
                else
                {

                    selector.transform.localPosition = selector.transform.localPosition + new Vector3(0f, -move, 0f);
                    sonido.Sonido(player.Getselector_normal_sonido(), player.transform.position, 1);
                    casos += 1;

                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Z))
        {
            switch (casos)
            {
                case 1:
                    sonido.Sonido(player.Getaceptar_sonido(), player.transform.position, 1);
                    selector_inventario.Devolverselectorinicio();
                    // focus is true inside this block, so the toggle clears it before the
                    // inventory panel takes over.
                    focus = !focus;
                    selector_inventario.setfocus(true);
                    panelinventario.SetActive(true);
                    gameObject.SetActive(false);
                    break;

                case 2:
                    sonido.Sonido(player.Getnegado_sonido(), player.transform.position, 1);
                    break;
                case 3:
                    sonido.Sonido(player.Getnegado_sonido(), player.transform.position, 1);
                    break;
                case 4:
                    sonido.Sonido(player.Getaceptar_sonido(), player.transform.position, 1);
                    selector_salida.Devolverselectorinicio();
                    focus = !focus;
                    selector_salida.setfocus(true);
                    panelexit.SetActive(true);
                    gameObject.SetActive(false);
                    break;
                default:
                    break;
            }
        }
        }
        // Runs every frame, whatever the focus; the even child indices are left for labels, odd
        // ones take values, child 12 the description and child 0 the map photo.
        mundo_referencia.transform.GetChild(1).gameObject.GetComponent<Text>().text = player.GetMundo().getnombre();
        // Shows the number of effect assets in the world, not their names.
        mundo_referencia.transform.GetChild(3).gameObject.GetComponent<Text>().text = player.GetMundo().getefectos().Length.ToString();
        mundo_referencia.transform.GetChild(5).gameObject.GetComponent<Text>().text = player.GetMundo().geteventos().ToString();
        mundo_referencia.transform.GetChild(7).gameObject.GetComponent<Text>().text = player.GetMundo().getseguro().ToString(); 
        mundo_referencia.transform.GetChild(9).gameObject.GetComponent<Text>().text = player.GetMundo().getvisitado().ToString();
        mundo_referencia.transform.GetChild(11).gameObject.GetComponent<Text>().text = player.GetMundo().gettamaño_mapa().ToString() ;
        mundo_referencia.transform.GetChild(12).gameObject.GetComponent<Text>().text = player.GetMundo().getdescripcion();
        mundo_referencia.transform.GetChild(0).gameObject.GetComponent<RawImage>().texture = player.GetMundo().Getfotomapa();

    }

    public void Devolverselectorinicio()
    {
        // Moves the selector up one step per row above 1; e.g. casos 3 gives two steps up and
        // leaves casos at 1.
        for (int i = casos; i > 1; i--)
        {
            selector.transform.localPosition = selector.transform.localPosition + new Vector3(0f, move, 0f);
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

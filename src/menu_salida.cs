/*
 * Runs the exit confirmation panel, which has two rows at local y 20 and -20, 40 apart, picked
 * with the arrow keys. casos starts at 2, the lower row. While focus is set, Z on row 1 quits the
 * application and Z on row 2 returns to the main pause list with an accept sound. X returns the
 * same way with no sound. Returning reactivates panelprincipal, gives it focus and deactivates
 * this panel.
 */
using UnityEngine;

public class menu_salida : MonoBehaviour
{
    /// <summary>
    /// Row under the selector: 1 for quit at y 20, 2 for back at y -20.
    /// </summary>
    private int casos = 2;
    private Player player;
    private bool focus = false;
    [SerializeField]
    private GameObject selector_salir;
    [SerializeField]
    private GameObject panelprincipal;

    [SerializeField]
    private Sonidos sonido;

    private menu_principal_personal selector_principal;

    private void Start()
    {
        selector_principal = panelprincipal.GetComponent<menu_principal_personal>();
        // The Player is on the grandparent of panelprincipal, matching the hierarchy
        // menu_principal_personal expects.
        player = panelprincipal.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
       
        if (focus)
        {
            if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow))
            {
                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    // Exact comparisons with 20 and -20 work only if the selector starts on one of
                    // those heights and moves in steps of 40.
                    if (selector_salir.transform.localPosition.y == 20)
                    {
                        sonido.Sonido(player.Getselector_negado_sonido(), player.transform.position, 1);
                    }
                    else
                    {
                        selector_salir.transform.localPosition = selector_salir.transform.localPosition + new Vector3(0f, 40f, 0f);
                        sonido.Sonido(player.Getselector_normal_sonido(), player.transform.position, 1);
                        casos -= 1;
                    }

                }
                else if (Input.GetKeyDown(KeyCode.DownArrow))
                {
                    if (selector_salir.transform.localPosition.y == -20)
                    {
                        sonido.Sonido(player.Getselector_negado_sonido(), player.transform.position, 1);
                    }
                    else
                    {
                        selector_salir.transform.localPosition = selector_salir.transform.localPosition + new Vector3(0f, -40f, 0f);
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
                          // Quits with no sound played first.
                          Application.Quit();
                        break;
                    

                    case 2:
                        sonido.Sonido(player.Getaceptar_sonido(), player.transform.position, 1);
                        panelprincipal.SetActive(true);
                        // Focus passes back to the main list, whose own Z check runs only while
                        // its focus is set.
                        focus = false;
                        selector_principal.setfocus(true);
                        gameObject.SetActive(false);

                        break;
                    default:
                        break;
                }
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

    public void Devolverselectorinicio()
    {
        // Puts the selector back on row 2, the safe default; from casos 1 that is one 40-unit step
        // down, and from 2 nothing moves.
        for (int i = casos; i < 2; i++)
        {
            selector_salir.transform.localPosition = selector_salir.transform.localPosition + new Vector3(0f, -40f, 0f);
            casos += 1;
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

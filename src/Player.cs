using UnityEngine;

/// <summary>
/// The player: its input, the world it is in, the menu sounds, and the look the pause menu shows.
/// Escape opens the pause menu; walking into a portal takes it through.
/// </summary>
public class Player : MonoBehaviour
{
    public static Player instancia;

    /// <summary>
    /// The sprite the player looks like now; the inventory changes it and the pause menu shows it.
    /// </summary>
    public Sprite temp;

    [SerializeField]
    private Mundo mundo;
    [SerializeField]
    private GameObject menu;
    [SerializeField]
    private menu_principal_personal menu_principal;

    private InputMaster controls;
    private Sonidos_menu sonidos_menu;
    private Transiciones transiciones;

    public InputMaster Controls
    {
        get { return controls; }
    }

    private void Awake()
    {
        instancia = this;
        DontDestroyOnLoad(gameObject);
        controls = new InputMaster();
        controls.Player.Menu.performed += _ => Abrir_Menu();
        sonidos_menu = GetComponent<Sonidos_menu>();
        transiciones = GetComponent<Transiciones>();
    }

    private void OnEnable()
    {
        controls.Enable();
    }

    /// <summary>
    /// The reverse of New_Menu.terminado; the older main panel gets the focus, which nothing else
    /// gives it first.
    /// </summary>
    private void Abrir_Menu()
    {
        controls.Disable();
        ChangeGameRuningState();
        menu.SetActive(true);
        menu_principal.setfocus(true);
    }

    /// <summary>
    /// Pauses a running game and resumes a paused one through the time scale.
    /// </summary>
    public void ChangeGameRuningState()
    {
        Time.timeScale = Time.timeScale == 0f ? 1f : 0f;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        Portales portal = other.GetComponent<Portales>();
        if (portal != null)
        {
            transiciones.Transicion(portal);
        }
    }

    public Mundo GetMundo()
    {
        return mundo;
    }
    public Transiciones Gettransitions()
    {
        return transiciones;
    }
    public GameObject Getaceptar_sonido()
    {
        return sonidos_menu.aceptar;
    }
    public GameObject Getnegado_sonido()
    {
        return sonidos_menu.negado;
    }
    public GameObject Getselector_normal_sonido()
    {
        return sonidos_menu.selector_normal;
    }
    public GameObject Getselector_negado_sonido()
    {
        return sonidos_menu.selector_negado;
    }
}

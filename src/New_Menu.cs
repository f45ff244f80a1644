/*
 * Runs an in-game menu that moves two side panels and four centre panels (panel_options,
 * panel_Inventario, panel_mazos, panel_controles) with LeanTween on unscaled time, so they animate
 * even when Time.timeScale is zero. Public methods and input callbacks start a slide, and each
 * slide's completion callback then decides which panels stay active, reactivates the selector and
 * updates the focus flags. The three focus flags are the shared state that turns Inventario, Mazos
 * and Options into toggles. Closing the whole menu hands input back to Player.instancia through
 * terminado.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.Audio;
using UnityEngine.InputSystem;

public class New_Menu : MonoBehaviour
{
    /// <summary>
    /// Menu-local action set, built in Awake and exposed through Controls1, which every method here
    /// uses instead of the field.
    /// </summary>
    private InputMaster Controls;
    [Header("Paneles")]
    [SerializeField] private GameObject menu_new;
    [SerializeField] private GameObject selector;
    [SerializeField] private GameObject panel_izquierda;
    [SerializeField] private GameObject panel_derecha;
    [SerializeField] private GameObject panel_options;
    [SerializeField] private GameObject panel_Inventario;
    [SerializeField] private GameObject panel_mazos;
    [SerializeField] private GameObject panel_controles;
    [SerializeField] private GameObject panel_salida;
    [Header("botones")]
    [SerializeField] private GameObject boton_inventario;
    [SerializeField] private GameObject boton_mazos;
    [SerializeField] private GameObject boton_opciones;
    [SerializeField] private GameObject boton_salir;
    [SerializeField] private GameObject boton_controles;
    [Header("sonidos")]
    [SerializeField] private Sonidos sonidos_manager;
    [SerializeField] private GameObject selector_normal;  
    [SerializeField] private GameObject aceptar; 
    [SerializeField] private GameObject negado; 
    /// <summary>
    /// Toggle flags where true means that centre panel is open. Each active_* call clears the other
    /// two, so at most one is true, and Back, terminado and conf_controles_fin clear all three.
    /// </summary>
    private bool focus_option;
    private bool focus_inventario;
    private bool focus_mazos;
    public GameObject Boton_inventario { get => boton_inventario; set => boton_inventario = value; }
    public InputMaster Controls1 { get => Controls; set => Controls = value; }

    /// <summary>
    /// Unity runs Awake before the first OnEnable, so Controls1 already exists here.
    /// </summary>
    private void OnEnable() {
        Controls1.Enable();
    }
    /// <summary>
    /// There is no OnDisable, so the actions stay enabled while the object is merely inactive.
    /// </summary>
    private void OnDestroy() {
        Controls1.Disable();
    }
    public void Quit()
    {
        Application.Quit();
    }
    private void Awake() {
        // Each performed callback ignores its context: Menu closes the whole menu, Back closes the
        // centre panels, and Select and Accept only play a sound.
        Controls1 = new InputMaster();
        Controls1.UIMenus.Menu.performed += _ => { Salir_Menu();};
        Controls1.UIMenus.Back.performed += _ => { Ventana_Medio_Back(); };
        Controls1.UIMenus.Select.performed += _ =>{sonido_movimiento();};
        Controls1.UIMenus.Accept.performed += _ =>{sonido_aceptar();};
    }
    private void sonido_movimiento() {
        // Passes the sound object, the world origin and 1f to the Sonidos manager; what they mean
        // is decided inside Sonido.
        sonidos_manager.Sonido(selector_normal, new Vector3(0, 0, 0), 1f);
    }
    private void sonido_aceptar() {
        sonidos_manager.Sonido(aceptar, new Vector3(0, 0, 0), 1f);
    }
    /// <summary>
    /// Input is off for the 0.25 s slide and only returns in conf_controles_fin, so Menu or Back
    /// presses during the animation are ignored.
    /// </summary>
    public void Ventana_Config_Controles() {
        Controls1.Disable(); // DEsactivamos el input
        // EventSystem ignores a request to select the object already selected, so clearing first
        // makes the next call take effect.
        EventSystem.current.SetSelectedGameObject(null);//se limpia
        EventSystem.current.SetSelectedGameObject(boton_opciones);
        panel_controles.SetActive(true);
        selector.SetActive(false);
        // -455 is the closed Y for the other centre panels and 0 the open Y. Only the controls
        // panel's tween carries the callback, but all last 0.25 s, so they finish together.
        LeanTween.moveLocalY(panel_options, -455, 0.25f).setIgnoreTimeScale(true);
        LeanTween.moveLocalY(panel_Inventario, -455, 0.25f).setIgnoreTimeScale(true);
        LeanTween.moveLocalY(panel_mazos, -455, 0.25f).setIgnoreTimeScale(true);
        LeanTween.moveLocalY(panel_controles, 0, 0.25f).setIgnoreTimeScale(true).setOnComplete(conf_controles_fin);
    }
    /// <summary>
    /// Leaves panel_controles as the only active centre panel and resets all toggles, so the next
    /// Options, Inventario or Mazos call opens its panel rather than closing it.
    /// </summary>
    private void conf_controles_fin() {        
        Controls1.Enable();
        focus_option = false;focus_inventario = false; focus_mazos = false;
        panel_Inventario.SetActive(false);
        panel_mazos.SetActive(false);
        panel_options.SetActive(false);
        selector.SetActive(true);    
    }
    /// <summary>
    /// panel_controles closes upward to Y 455 while the other centre panels drop to -455, and the
    /// side panels move 500 units along X. terminado does not re-enable Controls1; in this class
    /// only OnEnable and conf_controles_fin enable it.
    /// </summary>
    private void Salir_Menu() {
        Controls1.Disable();
        selector.SetActive(false);
        LeanTween.moveLocalY(panel_options, -455, 0.25f).setIgnoreTimeScale(true);
        LeanTween.moveLocalY(panel_Inventario, -455, 0.25f).setIgnoreTimeScale(true);
        LeanTween.moveLocalY(panel_mazos, -455, 0.25f).setIgnoreTimeScale(true);
        LeanTween.moveLocalX(panel_izquierda, 500, 0.25f).setIgnoreTimeScale(true);
        LeanTween.moveLocalY(panel_controles, 455, 0.25f).setIgnoreTimeScale(true);
        LeanTween.moveLocalX(panel_derecha, -500, 0.25f).setIgnoreTimeScale(true).setOnComplete(terminado);
    }
    /// <summary>
    /// Unlike Salir_Menu, menu input stays enabled during this slide.
    /// </summary>
    private void Ventana_Medio_Back() {
        selector.SetActive(false);
        sonidos_manager.Sonido(negado, new Vector3(0, 0, 0), 1f);
        LeanTween.moveLocalY(panel_options, -455, 0.25f).setIgnoreTimeScale(true);
        LeanTween.moveLocalY(panel_Inventario, -455, 0.25f).setIgnoreTimeScale(true);
        LeanTween.moveLocalY(panel_controles, 455, 0.25f).setIgnoreTimeScale(true);
        LeanTween.moveLocalY(panel_mazos, -455, 0.25f).setIgnoreTimeScale(true).setOnComplete(Back);
    }
    /// <summary>
    /// Works as a toggle. With focus_inventario true, the panel only slides down to -455, and
    /// active_inventario then deactivates it and clears the flag. Otherwise the other panels slide
    /// away, this one rises to 0, and active_inventario keeps it active and sets the flag. Two
    /// presses therefore open and then close it.
    /// </summary>
    public void Inventario() {
        selector.SetActive(false);
        // Activated before tweening so the slide is visible even when the panel was inactive.
        panel_Inventario.SetActive(true);
        if (focus_inventario) {
            LeanTween.moveLocalY(panel_Inventario, -455, 0.25f).setOnComplete(active_inventario).setIgnoreTimeScale(true);
        } 
        else {
            LeanTween.moveLocalY(panel_options, -455, 0.25f).setIgnoreTimeScale(true);
            LeanTween.moveLocalY(panel_mazos, -455, 0.25f).setIgnoreTimeScale(true);
            LeanTween.moveLocalY(panel_controles, 455, 0.25f).setIgnoreTimeScale(true);
            LeanTween.moveLocalY(panel_Inventario, 0, 0.25f).setIgnoreTimeScale(true).setOnComplete(active_inventario);
        }
    }
    /// <summary>
    /// Same toggle as Inventario, driven by focus_mazos and active_mazos.
    /// </summary>
    public void Mazos() {
        selector.SetActive(false);
        panel_mazos.SetActive(true);
        if (focus_mazos) {
            LeanTween.moveLocalY(panel_mazos, -455, 0.25f).setIgnoreTimeScale(true).setOnComplete(active_mazos);
        } else {
            LeanTween.moveLocalY(panel_options, -455, 0.25f).setIgnoreTimeScale(true);
            LeanTween.moveLocalY(panel_Inventario, -455, 0.25f).setIgnoreTimeScale(true);
            LeanTween.moveLocalY(panel_controles, 455, 0.25f).setIgnoreTimeScale(true);
            LeanTween.moveLocalY(panel_mazos, 0, 0.25f).setIgnoreTimeScale(true).setOnComplete(active_mazos);
        }
    }
    /// <summary>
    /// Same toggle as Inventario, driven by focus_option and active_option.
    /// </summary>
    public void Options() {
        selector.SetActive(false);
        panel_options.SetActive(true);
        if (focus_option) {            
            LeanTween.moveLocalY(panel_options, -455, 0.25f).setOnComplete(active_option).setIgnoreTimeScale(true);
        }
        else {            
            LeanTween.moveLocalY(panel_Inventario, -455, 0.25f).setIgnoreTimeScale(true);
            LeanTween.moveLocalY(panel_mazos, -455, 0.25f).setIgnoreTimeScale(true);
            LeanTween.moveLocalY(panel_controles, 455, 0.25f).setIgnoreTimeScale(true);
            LeanTween.moveLocalY(panel_options, 0, 0.25f).setIgnoreTimeScale(true).setOnComplete(active_option);
        }
    }
    /// <summary>
    /// Completion callback of Salir_Menu. It gives input back to Player.instancia, calls its
    /// ChangeGameRuningState, and deactivates every centre panel and menu_new itself.
    /// </summary>
    private void terminado() {
        Player.instancia.Controls.Enable();
        Player.instancia.ChangeGameRuningState();
        panel_Inventario.SetActive(false);
        panel_mazos.SetActive(false);
        panel_options.SetActive(false);
        panel_controles.SetActive(false);
        focus_option = false; focus_inventario = false; focus_mazos = false;
        menu_new.SetActive(false);
    }
    /// <summary>
    /// Reads focus_option before flipping it: true means a close has just finished, so the panel is
    /// deactivated. Example: with the flag false, the panel stays active and the flag becomes true;
    /// the next Options call then deactivates the panel and sets the flag back to false.
    /// </summary>
    private void active_option() {
        if (focus_option) {
            panel_options.SetActive(false);
        } else {
            panel_options.SetActive(true);
        }
        panel_Inventario.SetActive(false);
        panel_mazos.SetActive(false);
        panel_controles.SetActive(false);
        // Assigned while the selector is still inactive, just before it is reactivated on the next
        // line.
        selector.GetComponent<EventSystem>().firstSelectedGameObject = boton_opciones;
        selector.SetActive(true);   
        focus_option = !focus_option;
        focus_inventario = false; focus_mazos = false;
    }
    /// <summary>
    /// Mirror of active_option for the inventory panel, focus_inventario and boton_inventario.
    /// </summary>
    private void active_inventario() {
        if (focus_inventario) {
            panel_Inventario.SetActive(false);
        } else {
            panel_Inventario.SetActive(true);
        }
        panel_mazos.SetActive(false);
        panel_options.SetActive(false);
        panel_controles.SetActive(false);
        selector.GetComponent<EventSystem>().firstSelectedGameObject = boton_inventario;
        selector.SetActive(true);   
        focus_inventario = !focus_inventario;
        focus_option = false; focus_mazos = false;
    }
    /// <summary>
    /// Mirror of active_option for the decks panel, focus_mazos and boton_mazos.
    /// </summary>
    private void active_mazos() {
        if (focus_mazos) {
            panel_mazos.SetActive(false);
        } else {
            panel_mazos.SetActive(true);
        }
        panel_options.SetActive(false);
        panel_Inventario.SetActive(false);
        panel_controles.SetActive(false);
        selector.GetComponent<EventSystem>().firstSelectedGameObject = boton_mazos;
        selector.SetActive(true);   
        focus_mazos = !focus_mazos;
        focus_inventario = false; focus_option = false;
    }
    /// <summary>
    /// Completion callback of Ventana_Medio_Back. It closes every centre panel and clears all
    /// toggles, leaving the side panels and input as they are.
    /// </summary>
    private void Back() {
        focus_option = false; focus_inventario = false; focus_mazos = false;
        panel_controles.SetActive(false);
        selector.SetActive(true);
        panel_options.SetActive(false);
        panel_Inventario.SetActive(false);
        panel_mazos.SetActive(false);
    }
}

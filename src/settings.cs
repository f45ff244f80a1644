/*
 * Applies settings chosen by step or by index: screen resolution and fullscreen, AudioMixer
 * parameter levels, quality level, an Image's transparency and the localization locale. Most
 * setters map a small integer index to a fixed value and ignore indices outside their range.
 * Resolution stepping keeps an index into a reversed copy of Screen.resolutions and updates a
 * TMP_Text label with each change. Configurar_Controles forwards to New_Menu to open its controls
 * panel.
 */
using UnityEngine;
using UnityEngine.Audio;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization;


public class settings : MonoBehaviour
{
    /// <summary>
    /// Copy of Screen.resolutions in reverse order. contador_resolucion indexes it and starts at 0,
    /// matching the label written in Awake.
    /// </summary>
    Resolution[] resoluciones;
    [SerializeField] private AudioMixer mixer;
    [SerializeField] private GameObject gameobject_iluminacion;
    [SerializeField] private GameObject resolution_gameobject;
    [SerializeField] private New_Menu menu;
    TMP_Text resolution_text;
    private Image iluminacion;
    int contador_resolucion = 0;
    [SerializeField] private Locale spanish;
    [SerializeField] private Locale english;
    private Resolution[] temp_resoluciones;
    private void Awake() {
        iluminacion = gameobject_iluminacion.GetComponent<Image>();
        resolution_text = resolution_gameobject.GetComponent<TMP_Text>();
        // resoluciones is only assigned here, so the check is true on the first Awake. Example:
        // Screen.resolutions [A, B, C] becomes [C, B, A], and the label shows C as width X height.
        // At least one entry is required, since index 0 is read without a check.
        if (resoluciones == null) {
            temp_resoluciones = Screen.resolutions;
            resoluciones = new Resolution[temp_resoluciones.Length];
            for (int a = 0; a < temp_resoluciones.Length; a++) {
                resoluciones[a] = temp_resoluciones[(temp_resoluciones.Length - 1) - a];
            }
            resolution_text.text = resoluciones[0].width.ToString() + "X" + resoluciones[0].height.ToString();
        }
    }
    public void Configurar_Controles() {
        menu.Ventana_Config_Controles();
    }
    /// <summary>
    /// Steps toward index 0, which means toward later entries of Screen.resolutions, and stops
    /// there. The current fullscreen state is kept.
    /// </summary>
    public void Change_Resolution_Up() {
        if (contador_resolucion > 0) {
            contador_resolucion--;
            Screen.SetResolution(resoluciones[contador_resolucion].width, resoluciones[contador_resolucion].height, Screen.fullScreen);
            resolution_text.text = resoluciones[contador_resolucion].width.ToString() + "X" + resoluciones[contador_resolucion].height.ToString();
        }
    }
    /// <summary>
    /// Steps toward the last index, which means toward the first entry of Screen.resolutions, and
    /// stops at Length - 1.
    /// </summary>
    public void Change_Resolution_Down() {
        if (contador_resolucion < resoluciones.Length - 1) {
            contador_resolucion++;
            Screen.SetResolution(resoluciones[contador_resolucion].width, resoluciones[contador_resolucion].height, Screen.fullScreen);
            resolution_text.text = resoluciones[contador_resolucion].width.ToString() + "X" + resoluciones[contador_resolucion].height.ToString();
        }
    }
    public void Change_VentanaCompleta() {
        Screen.fullScreen = !Screen.fullScreen;
    }
    /// <summary>
    /// Indices 0 to 3 set the exposed mixer parameter "musica" to 10, 0, -10 or -99, and any other
    /// index leaves it unchanged. The name must match a parameter exposed on the AudioMixer,
    /// otherwise SetFloat returns false and nothing changes.
    /// </summary>
    public void changevolumen_music(int index) {
        if (index == 0) { // llena
            mixer.SetFloat("musica", 10);
        }
        else if (index == 1) { // medio
            mixer.SetFloat("musica", 0);
        }
        else if (index == 2) { // poca 
            mixer.SetFloat("musica", -10);
        }
        else if (index == 3) { // nada
            mixer.SetFloat("musica", -99);
        }
    }
    /// <summary>
    /// Same mapping as changevolumen_music, applied to "sonidos".
    /// </summary>
    public void changevolumen_sonidos(int index) {
        if (index == 0) { // llena
            mixer.SetFloat("sonidos", 10);
        }
        else if (index == 1) { // medio
            mixer.SetFloat("sonidos", 0);
        }
        else if (index == 2) { // poca 
            mixer.SetFloat("sonidos", -10);
        }
        else if (index == 3) { // nada
            mixer.SetFloat("sonidos", -99);
        }
    }
    /// <summary>
    /// Same mapping as changevolumen_music, applied to "dialogos".
    /// </summary>
    public void changevolumen_dialogos(int index) {
        if (index == 0) { // llena
            mixer.SetFloat("dialogos", 10);
        }
        else if (index == 1) { // medio
            mixer.SetFloat("dialogos", 0);
        }
        else if (index == 2) { // poca 
            mixer.SetFloat("dialogos", -10);
        }
        else if (index == 3) { // nada
            mixer.SetFloat("dialogos", -99);
        }
    }
    /// <summary>
    /// Same mapping as changevolumen_music, applied to "master".
    /// </summary>
    public void changevolumen_master(int index) {
        if (index == 0) { // llena
            mixer.SetFloat("master", 10);
        }
        else if (index == 1) { // medio
            mixer.SetFloat("master", 0);
        }
        else if (index == 2) { // poca 
            mixer.SetFloat("master", -10);
        }
        else if (index == 3) { // nada
            mixer.SetFloat("master", -99);
        }
    }
    /// <summary>
    /// Reverses the index, so 0 selects quality level 2 and 2 selects level 0. Indices outside 0 to
    /// 2 change nothing.
    /// </summary>
    public void Calidad(int index) {
        if (index == 0) {
            QualitySettings.SetQualityLevel(2);
        }
        else if (index == 1) {
            QualitySettings.SetQualityLevel(1);
        }
        else if (index == 2) {
            QualitySettings.SetQualityLevel(0);
        }
    }
    /// <summary>
    /// Sets the Image to black with alpha 0, 0.25 or 0.5, so a higher index makes it more opaque.
    /// Other indices leave the colour alone.
    /// </summary>
    public void iluminacion_change(int index) {
        if (index == 0) {
            iluminacion.color = new Color(0, 0, 0, 0.0f);
        }
        else if (index == 1) {
            iluminacion.color = new Color(0, 0, 0, 0.25f);
        }
        else if (index == 2) {
            iluminacion.color = new Color(0, 0, 0, 0.50f);
        }
    }
    /// <summary>
    /// Index 0 selects the english Locale and 1 selects the spanish one, both assigned as
    /// serialized fields. Any other index keeps the current locale.
    /// </summary>
    public void Changelanguage(int index) {
        if (index == 0) {
            LocalizationSettings.SelectedLocale = english;
        }
        else if (index == 1) {
            LocalizationSettings.SelectedLocale = spanish;
        }
    }
}

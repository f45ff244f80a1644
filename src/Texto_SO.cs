/*
 * Holds one dialogue line as inspector data: Spanish and English name and text, portrait, frames,
 * typing speed, text effect, audio, layout type and choice results. TextDialoge reads a
 * componente_texto's list of these, one per Index.
 */
using UnityEngine;


[System.Serializable]
public class Texto_SO
{
    [Header("Nombre")]
    [SerializeField]
    private string nombre;
    [SerializeField]
    private string nombre_en;
    [Header("Imagenes y Fotos")]
    [SerializeField]
    private Sprite personaje;
    [SerializeField]
    private Texture marco;
    [SerializeField]
    private Texture marco_nombre;

    [Header("Descripción")]
    [SerializeField]
    [TextArea]
    private string texto;
     [SerializeField]
    [TextArea]
    private string texto_en;

    [Header("Opciones del texto")]
    [SerializeField]
    private VelocityText velocity;
    [SerializeField]
    private Typetext tipo_text;
    /// <summary>
    /// When true, the line advances by itself once fully typed.
    /// </summary>
    [SerializeField]
    private bool pass;
    [SerializeField]
    private AudioClip audio;
    /// <summary>
    /// narrador_options and Standar_options make TextDialoge show the Si/No selector;
    /// narrador_options also hides the name and portrait.
    /// </summary>
    [SerializeField]
    private TypeDialog tipo_dialogo;

    [Header("Resultados")]
    [SerializeField]
    private bool resultados;
    [SerializeField]
    private Resultados_dialogos resultados_dialogos;
    /// <summary>
    /// The componente_texto that replaces the current one after choosing Si; dialogo_no does the
    /// same for No.
    /// </summary>
    [SerializeField]
    private componente_texto dialogo_si;
    [SerializeField]
    private componente_texto dialogo_no;


    public string Texto
    {
        get { return texto; }
        set { texto = value; }
    }
    public VelocityText Velocity
    {
        get { return velocity; }
        set { velocity = value; }
    }
    public Typetext Tipo_text
    {
        get { return tipo_text; }
        set { tipo_text = value; }
    }
    public bool Pass
    {
        get { return pass; }
        set { pass = value; }
    }
    public string Nombre
    {
        get { return nombre; }
        set { nombre = value; }
    }
    public Sprite Personaje
    {
        get { return personaje; }
        set { personaje = value; }
    }
    public Texture Marco
    {
        get { return marco; }
        set { marco = value; }
    }
    public Texture Marco_nombre
    {
        get { return marco_nombre; }
        set { marco_nombre = value; }
    }
    public AudioClip Audio
    {
        get { return audio; }
        set { audio = value; }
    }
    public string Nombre_en
    {
        get { return nombre_en; }
        set { nombre_en = value; }
    }
    public string Texto_en
    {
        get { return texto_en; }
        set { texto_en = value; }
    }

    public TypeDialog Tipo_dialogo
    {
        get { return tipo_dialogo; }
        set { tipo_dialogo = value; }
    }

    public bool Resultados
    {
        get { return resultados; }
        set { resultados = value; }
    }
    public Resultados_dialogos Resultados_dialogos
    {
        get { return resultados_dialogos; }
        set { resultados_dialogos = value; }
    }
    public componente_texto Dialogo_si
    {
        get { return dialogo_si; }
        set { dialogo_si = value; }
    }
    public componente_texto Dialogo_no
    {
        get { return dialogo_no; }
        set { dialogo_no = value; }
    }

}

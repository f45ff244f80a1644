/*
 * Plays a branching dialogue in a TextMeshPro text. Firsttext loads a componente_texto's Textos
 * list and calls Next. Next lays out the box for Textos[Index], picks the localized text and the
 * typing delay, and starts DisplayText, which reveals the line letter by letter with a sound per
 * step. InputMaster actions speed up typing, show the whole line, or restart it. Accept on a
 * finished line advances Index, follows Dialogo_si or Dialogo_no on choice lines, or closes the
 * box. Update restyles and animates the glyph mesh every frame from the current line's Typetext.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;

public class TextDialoge : MonoBehaviour
{
    #region Instance
    [Header("Sistemas de texto")]
    [SerializeField]
    private componente_texto systemtext;
    #endregion Instance
    #region variables to text
    
    private TMP_Text textMesh;

    
    private Mesh mesh;
    private Vector3[] vertices;

    
    /// <summary>
    /// Full text of the current line, rich-text tags included; DisplayText reveals it, and
    /// AllDialoge and the restart action reuse it.
    /// </summary>
    private string CurrentText;

    private Typetext type_text;
    /// <summary>
    /// Seconds waited after each revealed character; accept lowers it while held.
    /// </summary>
    private float velocity;
    /// <summary>
    /// True once the whole line is shown; accept only advances then, and Update shows the options
    /// panel then.
    /// </summary>
    private bool finish;
    /// <summary>
    /// Base delay set by Next from the line's speed; velocity returns to it when accept is released
    /// and when DisplayText starts.
    /// </summary>
    private float veloityorigin;

    
    /// <summary>
    /// Lines of the current systemtext, indexed by systemtext.Index; replaced when a choice
    /// branches to another componente_texto.
    /// </summary>
    private List<Texto_SO> Textos;
   
    #endregion variables to text

    #region variables to textobject
    [Header("elementos e imagenes del dialogo")]
    [SerializeField]
    private GameObject pantalla_texto;

    [SerializeField]
    private GameObject selector;

    [SerializeField]
    private GameObject boton_si;

    [SerializeField]
    private GameObject boton_no;

    [SerializeField]
    private GameObject opciones;

    [SerializeField]
    private GameObject marco_name_gameobject;

    [SerializeField]
    private GameObject portrait_gameobject;
    [SerializeField]
    private RawImage marco;
    [SerializeField]
    private RawImage marco_name;
    [SerializeField]
    private Image portrait;
    [SerializeField]
    private TMP_Text nombre;

    #endregion variables to textobject

    #region Animation variables

    [Header("Animaciones")]
    [SerializeField]
    private AnimationCurve curva;

    [SerializeField]
    private AnimationCurve curva2;
    #endregion Animacion Variables

    #region sound variables

    [Header("Sonidos")]
    [SerializeField]
    private GameObject prefab_sound;

    [SerializeField]
    private Sonidos sonido;
    #endregion sound variables

    #region Idioma 
    [Header("Idiomas")]
    [SerializeField]
    private Locale spanish;
    [SerializeField]
    private Locale english;
    #endregion 
    private InputMaster controls;
    private string boton_seleccionado;
    /// <summary>
    /// componente_texto objects left behind when a choice branches; Cerrar destroys them with the
    /// last one when Destroy_and_replace is set.
    /// </summary>
    private List<componente_texto> dialogos;

    #region Accesadores
    public componente_texto Systemtext
    {
        get { return systemtext; }
        set { systemtext = value; }
    }
    public GameObject Pantalla_texto
    {
        get { return pantalla_texto; }
        set { pantalla_texto = value; }
    }
    #endregion

    private void OnEnable()
    {
        controls.Enable(); 
    }

    private void OnDestroy()
    {
        controls.Disable();
    }
    
    private void Awake()
    {

        // Built in Awake because Unity runs Awake before OnEnable, which calls controls.Enable().
        dialogos = new List<componente_texto>();
        controls = new InputMaster();
        //pasar un dialogo a otro
        controls.Dialoge.AceptarAcelerar.started += _ => Button_AceptarAcelerar();
        // Releasing accept undoes the speed-up from Button_AceptarAcelerar.
        controls.Dialoge.AceptarAcelerar.canceled += _ => velocity = veloityorigin;
        //terminar por completo el texto sin agregar otras letras
        controls.Dialoge.All_dialoge.performed += _ => AllDialoge();
        //reiniciar el texto
        controls.Dialoge.Restart__dialoge.performed += _ => Re_Start(CurrentText);
        
    }

    #region dialogos
    // Start is called before the first frame update
    private void Start()
    {
        textMesh = GetComponent<TMP_Text>();

    }
  

    #region firstdialogue
    public void Re_Start(string text)
    {
        // StopAllCoroutines halts the running DisplayText so two typing loops don't write to the
        // text at once.
        textMesh.text = text;
        finish = false;
        StopAllCoroutines();
        Show(textMesh.text);
    }
    public void Firsttext(componente_texto texto_objeto)
    {
        // Fetched here as well as in Start so this works if called before Start has run.
        textMesh = GetComponent<TMP_Text>();
        textMesh.text = "";
        systemtext = texto_objeto;

        Textos = systemtext.Textos;
        finish = false;

     
        Next();
    }
    #endregion firstdialgoue
    //Pasar al siguiente Dialogo
    public void Next()
    {
        finish = false;
        opciones.SetActive(false);
        selector.SetActive(false);
        marco_name_gameobject.SetActive(true);
        portrait_gameobject.SetActive(true);
        // Default layout for a named speaker with portrait; the narrator-options case below
        // overrides it.
        textMesh.verticalAlignment = VerticalAlignmentOptions.Middle;
        gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(-260f, 10f, 0);
        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(500f, 10f);
       


        // Choice lines show the selector with No preselected; clearing the selection first makes
        // the new one take effect.
        if (Textos[systemtext.Index].Tipo_dialogo == TypeDialog.narrador_options || Textos[systemtext.Index].Tipo_dialogo == TypeDialog.Standar_options)
        {

            selector.SetActive(true);
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(boton_no);

            // Narrator choices hide name and portrait, top-align the text and widen the box to
            // fill the freed space.
            if (Textos[systemtext.Index].Tipo_dialogo == TypeDialog.narrador_options)
            {
                marco_name_gameobject.SetActive(false);
                portrait_gameobject.SetActive(false);
                textMesh.verticalAlignment = VerticalAlignmentOptions.Top;
                gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(-320f, -10f, 0);
                gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(600f, -20f);
            }




        }
        //Traductor Países
        if (LocalizationSettings.SelectedLocale == spanish)
        {
            CurrentText = Textos[systemtext.Index].Texto;
            nombre.text = Textos[systemtext.Index].Nombre;
        }
        else if (LocalizationSettings.SelectedLocale == english)
        {
            
            CurrentText = Textos[systemtext.Index].Texto_en;
            nombre.text = Textos[systemtext.Index].Nombre_en;
        }
        type_text = Textos[systemtext.Index].Tipo_text;
        marco.texture = Textos[systemtext.Index].Marco;
        marco_name.texture = Textos[systemtext.Index].Marco_nombre;
        portrait.sprite = Textos[systemtext.Index].Personaje;
        prefab_sound.GetComponent<AudioSource>().clip = Textos[systemtext.Index].Audio;
        // The speed enum is matched by its name: Fast 0.03s, Normal 0.05s, Slow 0.07s per
        // character; any other name keeps the previous delay.
        if(Textos[systemtext.Index].Velocity.ToString() == "Fast")
        {
            veloityorigin = 0.03f;

        }
        else if (Textos[systemtext.Index].Velocity.ToString() == "Normal")
        {
            veloityorigin = 0.05f;

        }
        else if (Textos[systemtext.Index].Velocity.ToString() == "Slow")
        {
            veloityorigin = 0.07f;

        }
        Show(CurrentText); //realizar animacion
    }

    //Termianar todo el texto
    private void AllDialoge()
    {

        // The typing coroutine is stopped first so it can't overwrite the full text afterwards.
        StopAllCoroutines();
        textMesh.text = CurrentText;
        finish = true;
    }

    //metodo del boton que te envia a seguir el texto
    private void Button_AceptarAcelerar()
    {
        // Holding accept shortens the delay by 0.02s, e.g. Normal 0.05 becomes 0.03; it also
        // advances when the line is already finished.
        velocity = veloityorigin - 0.02f;
        if (finish) //valida que el texto se acabo
        {

            // Plain lines move to the next Index while systemtext.indexMayor() is false; otherwise
            // input is disabled and the box closes.
            if (!Textos[systemtext.Index].Resultados)
            {
                if (!systemtext.indexMayor())
                {
                    finish = false;
                    systemtext.Index += 1;
                    Next();
                }
                else
                {
                    controls.Disable(); 
                    Cerrar();
                }

            }
            else
            {
                // The branch depends on the selected button's GameObject name being exactly "Si"
                // or "No".
                // A mouse click on nothing clears the selection; "No" is the default answer then.
                if (EventSystem.current.currentSelectedGameObject == null) EventSystem.current.SetSelectedGameObject(boton_no);
                boton_seleccionado = EventSystem.current.currentSelectedGameObject.name;

                // The component being left is kept so it can join dialogos and be destroyed on
                // close.
                componente_texto temp = systemtext;
                if (boton_seleccionado == "Si")
                {
                    // Branching only happens when the result type is Opciones; for any other type
                    // accept does nothing here.
                    if (Textos[systemtext.Index].Resultados_dialogos == Resultados_dialogos.Opciones)
                    {
                        systemtext = Textos[systemtext.Index].Dialogo_si;
                        Textos = systemtext.Textos;
                        dialogos.Add(temp);
                        Next();
                    }

                }
                else if (boton_seleccionado == "No")
                {
                    if (Textos[systemtext.Index].Resultados_dialogos == Resultados_dialogos.Opciones)
                    {
                        systemtext = Textos[systemtext.Index].Dialogo_no;
                        Textos = systemtext.Textos;
                        dialogos.Add(temp);
                        Next();
                    }
                }


            }



        }

    }

    #endregion dialogos
    private void Update()
    {
        // Options appear only after the line has fully typed, so the player can't answer mid-line.
        if (finish)
        {
            if (Textos[systemtext.Index].Tipo_dialogo == TypeDialog.narrador_options || Textos[systemtext.Index].Tipo_dialogo == TypeDialog.Standar_options)
            {
                opciones.SetActive(true);
            }
          


        }
        #region Animation
        // Size and style are set every frame from the current line's type.
        textMesh.fontSize = 32f;
        textMesh.fontStyle = FontStyles.Normal;
        if (type_text == Typetext.Standar)
        {
            //nothing
        }
        else if (type_text == Typetext.Shy)
        {

            textMesh.fontStyle = FontStyles.LowerCase;
            textMesh.fontSize = 22f;

        }
        else if (type_text == Typetext.Shout)
        {

            textMesh.fontStyle = FontStyles.UpperCase;

        }
        else
        {

            // Rebuilding the mesh each frame gives fresh vertices, so the offsets below don't pile
            // up from frame to frame.
            textMesh.ForceMeshUpdate();
            mesh = textMesh.mesh;
            vertices = mesh.vertices;
            if (type_text == Typetext.Angry)
            {
                textMesh.fontStyle = FontStyles.UpperCase;

            }

            // Each visible character is a quad of four vertices starting at vertexIndex; all four
            // get the same offset so the letter moves as one piece.
            // Spaces have no quad, and their vertexIndex is stale, so they are skipped.
            for (int i = 0; i < textMesh.textInfo.characterCount; i++)
            {
                if (!textMesh.textInfo.characterInfo[i].isVisible) continue;
                int index = textMesh.textInfo.characterInfo[i].vertexIndex;

                Vector3 move = new Vector3(0, 0, 0);
                if (type_text == Typetext.Scare)
                {

                    // Adding i to the time shifts each letter's phase, so letters move out of step
                    // instead of together.
                    move = Random(Time.time + i);

                }
                else if (type_text == Typetext.Relax)
                {

                    move = Wobble(Time.time + i);

                }
                else if (type_text == Typetext.Horizontal)
                {

                    move = Horizontal(Time.time + i);

                }
                else if (type_text == Typetext.happy)
                {

                    move = Vertical(Time.time + i);

                }
                else if (type_text == Typetext.Angry)
                {

                    move = Random2(Time.time + i);

                }

                vertices[index] += move;
                vertices[index + 1] += move;
                vertices[index + 2] += move;
                vertices[index + 3] += move;

            }

            // Writes the shifted vertices back and hands them to the canvas renderer so they show
            // this frame.
            mesh.vertices = vertices;
            textMesh.canvasRenderer.SetMesh(mesh);
        }
        #endregion
    }
    #region movimientos
    //hace el efecto de escribir letra por letra con opcion a sonido
    #endregion
    public void Show(string text)
    {
        CurrentText = text;

        // Show doesn't stop earlier coroutines; Re_Start does that before calling it.
        StartCoroutine(DisplayText());

    }

    //Animacion
    IEnumerator DisplayText()
    {
      


        textMesh.text = "";
        string originaltext = CurrentText;
        string displayText = "";
        
        int alphaIndex = 0;

        bool waittext = false;
        

        // Each new line starts at the base delay, dropping any speed-up still held over.
        velocity = veloityorigin;

        foreach (char c in CurrentText.ToCharArray())
        {


            alphaIndex++;
            // Inside a tag waittext is true, so tag characters are passed without a wait or sound
            // and appear in one step.
            if (c.Equals('<')) //si algun caracter  es el que termina en el dialogo solo inserta las letras dentro de
                               //"<>" en el gameobject, pero ejecuta todo de forma normal
            {
                waittext = true;
            }
            if (c.Equals('>'))
            {
                waittext = false;
            }

            if (waittext == false)
            {
                textMesh.text = originaltext;
                // Everything after the current character is hidden by a fully transparent color
                // tag; e.g. "Hola" after one letter becomes "H<color=#00000000>ola".
                displayText = textMesh.text.Insert(alphaIndex, "<color=#00000000>");
                textMesh.text = displayText;
                sonidos(velocity);
                yield return new WaitForSecondsRealtime(velocity);
            }


            // Reached after the last character, whether or not it was inside a tag.
            if (alphaIndex == CurrentText.Length)
            {
           
                finish = true;

                // Pass lines advance on their own without waiting for accept, as long as
                // systemtext.indexMayor() is false.
                if (Textos[systemtext.Index].Pass)
                {
                    if (!systemtext.indexMayor())
                    {
                        finish = false;
                        systemtext.Index += 1;
                        Next();

                    }

                }




            }
        }
        yield return null;
    }

    private void Cerrar()
    {

        textMesh.text = "";
        Pantalla_texto.SetActive(false);
      
        // Hands input back to the player once the dialogue box is hidden.
        Player.instancia.Controls.Enable();
        if (systemtext.Destroy_and_replace)
        {
            dialogos.Add(systemtext);
            foreach (componente_texto textobjetos in dialogos)
            {
                Destroy(textobjetos);
            }
        }
        dialogos.Clear();
    }
    //Utilizar sonido
    private void sonidos(float duration)
    {


        // The clone lives for one typing step, since duration is the per-character delay.
        sonido.Sonido(prefab_sound, gameObject.transform.position, duration);



    }

    #region Movimientos
    /// <summary>
    /// Each offset is added to whole letters in Update; e.g. at time 0 Wobble gives (sin 0, cos 0)
    /// = (0, 1).
    /// </summary>
    Vector2 Wobble(float time)
    {
        return new Vector2(Mathf.Sin(time * 3.3f), Mathf.Cos(time * 2.5f));

    }

    Vector2 Vertical(float time)
    {
         return new Vector2(0,Mathf.Sin(time * 3.3f));

    }

    Vector2 Horizontal(float time)
    {
        return new Vector2(Mathf.Cos(time * 2.5f), 0);

    }

    Vector2 Random(float time)
    {
        // The x and y movement come from curva, sampled at different rates.
        return new Vector2(curva.Evaluate(time*3.3f), curva.Evaluate(time*2.2f));

    }
  
    Vector2 Random2(float time)
    {
        // Same as Random but x comes from curva2, while y still uses curva.
        return new Vector2(curva2.Evaluate(time * 3.3f), curva.Evaluate(time * 2.2f));

    }
    #endregion
}

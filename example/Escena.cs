/*
 * The constructor builds five roots (Player, Canvas, Audio, NPC, Portal) and fills them through
 * the private helpers. Obj places each child, while Texto, Sonido and Boton add a Text, an
 * AudioSource or a click action. Add attaches a component and passes Host.Set pairs named after
 * that component's serialized fields. Efecto, Curva, Dialogo and Linea make the world's effects,
 * the curves and the lines of dialogue. Once built, the scene is driven through Click, Select,
 * Walk and Key, while Find and Arbol search every object, shown or not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds the scene that the scripts expect as Unity's loader does (objects
/// under inactive roots, serialized fields set, then the roots activated) and wires the buttons and
/// option lists that can be clicked. Placeholder art only.
/// </summary>
public class Escena
{
    /// <summary>
    /// Exposed mixer parameter names. The constructor sets each to 0, and Program's show command
    /// prints each one's current value.
    /// </summary>
    public static readonly string[] Parametros = { "musica", "sonidos", "dialogos", "master" };

    /// <summary>
    /// Roots in creation order. Raices hands them out to print the hierarchy, and Find searches
    /// them in this order.
    /// </summary>
    private readonly List<GameObject> raices = new List<GameObject>();
    /// <summary>
    /// Button objects and their click actions, each taking the option index that Click is given. A
    /// button in a hidden panel stays in this map, but Click skips it.
    /// </summary>
    private readonly Dictionary<GameObject, Action<int>> clics = new Dictionary<GameObject, Action<int>>();
    /// <summary>
    /// One placeholder frame, name frame, portrait and voice, shared by every line that Linea
    /// builds.
    /// </summary>
    private readonly Texture marco = new Texture2D(1, 1) { name = "marco" };
    private readonly Texture marco_nombre = new Texture2D(1, 1) { name = "marco_nombre" };
    private readonly Sprite aldeano = new Sprite { name = "aldeano" };
    private readonly AudioClip voz = new AudioClip { name = "voz_aldeano" };

    public Player Player { get; }
    public Mundo Mundo { get; }
    public AudioMixer Mixer { get; } = new AudioMixer();
    public Locale Spanish { get; } = ScriptableObject.CreateInstance<Locale>();
    public Locale English { get; } = ScriptableObject.CreateInstance<Locale>();
    public IEnumerable<GameObject> Raices => raices;

    public Escena()
    {
        // Comes before any object is made, because each GameObject constructor adds itself to
        // Host.objects.
        Host.Reset();
        // The loaded scene has the world's name, Pueblo, which the show command prints as the
        // active scene.
        SceneManager.LoadScene("Pueblo");
        Spanish.name = "Spanish";
        English.name = "English";
        // Spanish is selected at the start; both locales are also handed to settings and
        // TextDialoge.
        LocalizationSettings.SelectedLocale = Spanish;
        foreach (string parametro in Parametros)
        {
            Mixer.SetFloat(parametro, 0);
        }
        // The NPC root sits at x 4 and the portal at x 10. Every root stays inactive until the end
        // of the constructor.
        GameObject jugador = Raiz("Player"), canvas = Raiz("Canvas"), audio = Raiz("Audio"), npc = Raiz("NPC", 4), portal = Raiz("Portal", 10);

        Sonidos sonidos = Add<Sonidos>(Obj("Sonidos", audio), ("dialogogrupo", new AudioMixerGroup()));
        // The sound templates stay under an inactive parent. Instantiate puts its copies at the
        // root, where they are active.
        GameObject prefabs = Obj("prefabs", audio, activo: false);
        GameObject aceptar = Sonido("aceptar", prefabs), negado = Sonido("negado", prefabs), letra = Sonido("letra", prefabs);
        GameObject selector_normal = Sonido("selector_normal", prefabs), selector_negado = Sonido("selector_negado", prefabs);

        Mundo = ScriptableObject.CreateInstance<Mundo>();
        Mundo.name = "Pueblo";
        // The three effects fill rows 1 to 3 of the older inventory and leave row 4 empty.
        Host.Set(Mundo, ("nombre", "Pueblo"), ("tamaño_mapa", Mundo.Tamanio_map.Medio), ("descripcion", "Un pueblo tranquilo junto al bosque."),
            ("visitado", true), ("seguro", true), ("foto_mapa", new Texture2D(1, 1) { name = "mapa_pueblo" }), ("eventos", 2),
            ("Maximo", new Vector2(20, 10)), ("Minimo", new Vector2(-20, -10)), ("efectos", new[]
            {
                Efecto("Paraguas", "Te protege de la lluvia."), Efecto("Linterna", "Alumbra los caminos oscuros."), Efecto("Gato", "Te deja ver en la noche."),
            }));

        // The pause menu, with New_Menu's panels and the older keyboard menu's panels.
        GameObject menu = Obj("menu", jugador, activo: false);
        // The two halves of New_Menu's screen, 250 units either side of the centre.
        GameObject izquierda = Obj("panel_izquierda", menu, -250), derecha = Obj("panel_derecha", menu, 250);
        Texto("titulo_menu", derecha, "Pausa");
        GameObject selector = Obj("selector", menu);
        // Every sub-panel starts hidden. Options, inventory and decks sit 455 below the centre,
        // and controls 455 above it.
        GameObject opciones = Obj("panel_options", menu, 0, -455, false), inventario = Obj("panel_Inventario", menu, 0, -455, false);
        GameObject mazos = Obj("panel_mazos", menu, 0, -455, false), controles = Obj("panel_controles", menu, 0, 455, false);
        Texto("lista_inventario", inventario, "Objetos del viaje");
        Texto("lista_mazos", mazos, "Sin mazos todavía");
        Texto("lista_controles", controles, "Flechas: mover  Z: aceptar  X: volver  Escape: menú");
        // Of the older menu, only the main panel starts shown. The menu root itself is inactive
        // until the player opens it.
        GameObject principal = Obj("menu_principal", menu), viejo_inventario = Obj("menu_Inventario", menu, activo: false);
        GameObject salida = Obj("menu_salida", menu, activo: false);
        Obj("transicion", menu, activo: false);

        // Made with Obj rather than Boton because its action needs the settings component, which
        // is added further down. Its click is registered once that component exists.
        GameObject boton_controles = Obj("Controles", opciones, 0, -200);
        New_Menu new_menu = menu.AddComponent<New_Menu>();
        // New_Menu's four buttons stand 40 apart, at y 60, 20, -20 and -60. Their lambdas call the
        // component added just above.
        GameObject boton_inventario = Boton("Inventario", izquierda, 60, _ => new_menu.Inventario());
        Host.Set(new_menu, ("menu_new", menu), ("selector", selector), ("panel_izquierda", izquierda), ("panel_derecha", derecha),
            ("panel_options", opciones), ("panel_Inventario", inventario), ("panel_mazos", mazos), ("panel_controles", controles), ("panel_salida", salida),
            ("boton_inventario", boton_inventario), ("boton_mazos", Boton("Mazos", izquierda, 20, _ => new_menu.Mazos())),
            ("boton_opciones", Boton("Opciones", izquierda, -20, _ => new_menu.Options())),
            ("boton_salir", Boton("Salir", izquierda, -60, _ => new_menu.Quit())), ("boton_controles", boton_controles),
            ("sonidos_manager", sonidos), ("selector_normal", selector_normal), ("aceptar", aceptar), ("negado", negado));
        // The inventory button is the one this EventSystem selects first.
        selector.AddComponent<EventSystem>().firstSelectedGameObject = boton_inventario;

        GameObject iluminacion = Obj("iluminacion", canvas);
        // A fully transparent black overlay, which settings receives as its lighting object.
        iluminacion.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        GameObject resolucion = Obj("Resolucion", opciones, 0, 200);
        resolucion.AddComponent<TMP_Text>();
        settings ajustes = Add<settings>(opciones, ("mixer", Mixer), ("gameobject_iluminacion", iluminacion), ("resolution_gameobject", resolucion),
            ("menu", new_menu), ("spanish", Spanish), ("english", English));
        clics[boton_controles] = _ => ajustes.Configurar_Controles();
        Boton("Resolucion_arriba", opciones, 160, _ => ajustes.Change_Resolution_Up());
        Boton("Resolucion_abajo", opciones, 120, _ => ajustes.Change_Resolution_Down());
        Boton("Pantalla_completa", opciones, 80, _ => ajustes.Change_VentanaCompleta());
        // These settings methods already take an int, so the option index from Click goes straight
        // to them.
        Boton("Volumen_musica", opciones, 40, ajustes.changevolumen_music);
        Boton("Volumen_sonidos", opciones, 0, ajustes.changevolumen_sonidos);
        Boton("Volumen_dialogos", opciones, -40, ajustes.changevolumen_dialogos);
        Boton("Volumen_master", opciones, -80, ajustes.changevolumen_master);
        Boton("Calidad", opciones, -120, ajustes.Calidad);
        Boton("Iluminacion", opciones, -160, ajustes.iluminacion_change);
        Boton("Idioma", opciones, -240, ajustes.Changelanguage);

        // The older keyboard menu: main panel (world info at GetChild(2).GetChild(2)), inventory, exit.
        GameObject selector_principal = Obj("selector_principal", principal, -120, 60);
        Image retrato = Obj("jugador", principal, 120, 60).AddComponent<Image>();
        // Creation order matters here. Info must be principal's third child, after
        // selector_principal and jugador. Likewise, mundo must be info's third child, after filas
        // and titulo_mundo.
        GameObject info = Obj("info", principal, 0, -150);
        Texto("filas", info, "Inventario / Mazos / Opciones / Salir", 0, 200);
        Texto("titulo_mundo", info, "Mundo actual", 0, 40);
        GameObject mundo = Obj("mundo", info);
        Obj("foto", mundo).AddComponent<RawImage>();
        Texto("nombre", mundo, "");
        // Each value gets a label at x -60 and an empty Text named after it at x 60, each row 20
        // below the last. Efectos sits at y -20 and Tamaño at y -100, with the description below
        // them at -120.
        string[] valores = { "Efectos", "Eventos", "Seguro", "Visitado", "Tamaño" };
        for (int i = 0; i < valores.Length; i++)
        {
            Texto("etiqueta_" + valores[i], mundo, valores[i] + ":", -60, -20 * i - 20);
            Texto(valores[i], mundo, "", 60, -20 * i - 20);
        }
        Texto("descripcion", mundo, "", 0, -120);
        // Sonidos_menu's fields are public, so they are set directly instead of through Host.Set.
        Sonidos_menu sonidos_menu = jugador.AddComponent<Sonidos_menu>();
        sonidos_menu.aceptar = aceptar;
        sonidos_menu.negado = negado;
        sonidos_menu.selector_normal = selector_normal;
        sonidos_menu.selector_negado = selector_negado;
        // Limits of 60 and -60 with a step of 40 give four selector stops, matching the selector's
        // start at y 60.
        Add<menu_principal_personal>(principal, ("selector", selector_principal), ("panelinventario", viejo_inventario), ("panelexit", salida),
            ("player_sprite_menu", retrato), ("limit_up", 60f), ("limit_down", -60f), ("move", 40f), ("sonido", sonidos));
        // Row fila sits at y 100 - 40 * fila, so rows 1 to 4 are at 60, 20, -20 and -60. The
        // inventory selector starts at y 60 on row 1, and a move of 40 steps it one row at a time.
        Add<menu_Inventario>(viejo_inventario, ("selector_inventario", Obj("selector_inventario", viejo_inventario, -120, 60)), ("panelprincipal", principal),
            ("filas", Enumerable.Range(1, 4).Select(fila => Texto("fila_" + fila, viejo_inventario, "", 0, 100 - 40 * fila)).ToArray()),
            ("descripcion", Texto("descripcion_efecto", viejo_inventario, "", 150, -20)),
            ("imagen", Obj("imagen_efecto", viejo_inventario, 150, 40).AddComponent<RawImage>()), ("move", 40f), ("sonido", sonidos));
        Texto("opcion_salir", salida, "Salir", 0, 20);
        Texto("opcion_volver", salida, "Volver", 0, -20);
        // The exit selector starts at y -20, beside Volver rather than Salir.
        Add<menu_salida>(salida, ("selector_salir", Obj("selector_salir", salida, -60, -20)), ("panelprincipal", principal), ("sonido", sonidos));

        Image pantalla_negra = Obj("pantalla_negra", canvas, activo: false).AddComponent<Image>();
        pantalla_negra.color = new Color(0, 0, 0);
        Player = Add<Player>(jugador, ("mundo", Mundo), ("menu", menu), ("menu_principal", principal.GetComponent<menu_principal_personal>()));
        // Starts as the plain player sprite; choosing an effect in the older inventory swaps it.
        Player.temp = new Sprite { name = "jugador" };
        Add<Transiciones>(jugador, ("pantalla_negra", pantalla_negra));
        jugador.AddComponent<Collider2D>();

        // The dialogue screen and the NPC whose dialogue it shows.
        GameObject pantalla = Obj("pantalla_texto", canvas, 0, -200, false);
        RawImage marco_imagen = Obj("marco", pantalla).AddComponent<RawImage>();
        GameObject nombre_marco = Obj("marco_nombre", pantalla, -260, 80);
        GameObject retrato_dialogo = Obj("retrato", pantalla, -420);
        // The only object in this scene built with a RectTransform.
        GameObject texto = Obj("TextDialoge", pantalla, rect: true);
        texto.AddComponent<TMP_Text>();
        GameObject botones = Obj("opciones", pantalla, 300, 60, false);
        GameObject si = Obj("Si", botones, 0, 20), no = Obj("No", botones, 0, -20);
        si.AddComponent<Text>().text = "Sí";
        no.AddComponent<Text>().text = "No";
        GameObject selector_dialogo = Obj("selector_dialogo", pantalla, activo: false);
        selector_dialogo.AddComponent<EventSystem>();
        // Curva goes 0, 1, -1, 0 and curva2 twice as far, both looping.
        TextDialoge dialogo = Add<TextDialoge>(texto, ("pantalla_texto", pantalla), ("selector", selector_dialogo), ("boton_si", si), ("boton_no", no),
            ("opciones", botones), ("marco_name_gameobject", nombre_marco), ("portrait_gameobject", retrato_dialogo), ("marco", marco_imagen),
            ("marco_name", nombre_marco.AddComponent<RawImage>()), ("portrait", retrato_dialogo.AddComponent<Image>()),
            ("nombre", Obj("nombre_personaje", nombre_marco).AddComponent<TMP_Text>()), ("curva", Curva(0, 1, -1, 0)), ("curva2", Curva(0, 2, -2, 0)),
            ("prefab_sound", letra), ("sonido", sonidos), ("spanish", Spanish), ("english", English));

        // The yes and no dialogues sit on NPC children that have no collider, so they are reached
        // only through the question's answers. Only the yes dialogue has destroy_and_replace set.
        componente_texto dialogo_si = Dialogo(Obj("NPC_si", npc), dialogo, true,
            Linea(Typetext.Angry, VelocityText.Fast, "¡Entonces no vuelvas!", "Then don't come back!"));
        componente_texto dialogo_no = Dialogo(Obj("NPC_no", npc), dialogo, false,
            Linea(Typetext.Standar, VelocityText.Normal, "El aldeano vuelve a su trabajo.", "The villager goes back to work.", TypeDialog.narrador_options));
        // The last line of the NPC's main dialogue. With Resultados on and Opciones chosen, it
        // leads to dialogo_si or dialogo_no.
        Texto_SO pregunta = Linea(Typetext.Standar, VelocityText.Normal, "¿Cruzarás el portal?", "Will you cross the portal?", TypeDialog.Standar_options);
        pregunta.Resultados = true;
        pregunta.Resultados_dialogos = Resultados_dialogos.Opciones;
        pregunta.Dialogo_si = dialogo_si;
        pregunta.Dialogo_no = dialogo_no;
        // Placed on the NPC root, which is the object that gets the collider. Together with the
        // question, its lines use every Typetext except Angry, which the yes dialogue uses.
        Dialogo(npc, dialogo, false,
            Linea(Typetext.Standar, VelocityText.Normal, "Hola, viajero. Bienvenido al pueblo.", "Hello, traveller. Welcome to the village."),
            Linea(Typetext.happy, VelocityText.Fast, "¡Hoy es un gran día!", "Today is a great day!", pass: true),
            Linea(Typetext.Shy, VelocityText.Slow, "Yo... te esperaba.", "I... was waiting for you."),
            Linea(Typetext.Shout, VelocityText.Normal, "¡Ten cuidado!", "Be careful!"),
            Linea(Typetext.Scare, VelocityText.Normal, "El bosque da miedo.", "The forest is scary."),
            Linea(Typetext.Relax, VelocityText.Slow, "Respira hondo.", "Take a deep breath."),
            Linea(Typetext.Horizontal, VelocityText.Normal, "El viento sopla.", "The wind blows."),
            pregunta);
        npc.AddComponent<Collider2D>();

        // The scene name, place and animation flag that Transiciones reads when the player enters
        // this trigger.
        Add<Portales>(portal, ("escena", "Bosque"), ("anim", true), ("lugar", new Vector3(-8, 2, -1)), ("lado", Lado.Derecha));
        portal.AddComponent<Collider2D>();

        // Activation comes last, so every field set above is in place before any root becomes
        // active.
        foreach (GameObject raiz in raices)
        {
            raiz.SetActive(true);
        }
    }

    /// <summary>The object of that name, shown or not.</summary>
    public GameObject Find(string nombre)
    {
        // Searches depth first through all roots, inactive objects included, and returns the first
        // exact, case-sensitive match. For example, Find("iluminacion") gives the canvas overlay,
        // not the Iluminacion option list.
        return raices.SelectMany(Arbol).FirstOrDefault(o => o.name == nombre) ?? throw new ArgumentException("no object named " + nombre);
    }

    /// <summary>What the scene wires to that visible button or option list, with the option's index.</summary>
    public void Click(string nombre, int opcion = 0)
    {
        // A button counts as visible only if it and every parent are active, so naming a button in
        // a hidden panel throws.
        GameObject boton = clics.Keys.FirstOrDefault(o => o.name == nombre && o.activeInHierarchy);
        if (boton == null)
        {
            throw new ArgumentException("nothing visible to click named " + nombre);
        }
        clics[boton](opcion);
    }

    public void Select(string nombre)
    {
        // A null name clears the selection.
        EventSystem.current.SetSelectedGameObject(nombre == null ? null : Find(nombre));
    }

    /// <summary>The player walks into that trigger.</summary>
    public void Walk(string nombre)
    {
        // The target comes from Find, so any object may be named, shown or not.
        Host.Touch(Player.gameObject, Find(nombre));
    }

    /// <summary>Pressed for one frame, then released.</summary>
    public void Key(KeyCode tecla)
    {
        // The key is down for one frame and up for the next, so a script reading GetKeyDown sees
        // exactly one press.
        Host.Press(tecla);
        Host.Frame();
        Host.Release(tecla);
        Host.Frame();
    }

    public static IEnumerable<GameObject> Arbol(GameObject raiz)
    {
        // Lazily lists the root first, then each child's subtree in child order.
        return new[] { raiz }.Concat(Enumerable.Range(0, raiz.transform.childCount).SelectMany(i => Arbol(raiz.transform.GetChild(i).gameObject)));
    }

    private GameObject Raiz(string nombre, float x = 0)
    {
        GameObject raiz = new GameObject(nombre);
        raiz.SetActive(false);
        raiz.transform.localPosition = new Vector3(x, 0);
        raices.Add(raiz);
        return raiz;
    }

    private GameObject Obj(string nombre, GameObject padre, float x = 0, float y = 0, bool activo = true, bool rect = false)
    {
        GameObject objeto = rect ? new GameObject(nombre, typeof(RectTransform)) : new GameObject(nombre);
        // The parent must be set before the local position, because the parent setter keeps the
        // world position. Otherwise the position is shifted: under the NPC root at x 4, a local x
        // of 0 set first would end up as local x -4.
        objeto.transform.parent = padre.transform;
        objeto.transform.localPosition = new Vector3(x, y);
        objeto.SetActive(activo);
        return objeto;
    }

    private static T Add<T>(GameObject objeto, params (string, object)[] campos) where T : Component
    {
        T componente = objeto.AddComponent<T>();
        Host.Set(componente, campos);
        return componente;
    }

    private GameObject Boton(string nombre, GameObject padre, float y, Action<int> accion)
    {
        // Buttons always sit at x 0 in their panel.
        GameObject boton = Obj(nombre, padre, 0, y);
        clics[boton] = accion;
        return boton;
    }

    private Text Texto(string nombre, GameObject padre, string texto, float x = 0, float y = 0)
    {
        Text componente = Obj(nombre, padre, x, y).AddComponent<Text>();
        componente.text = texto;
        return componente;
    }

    private GameObject Sonido(string nombre, GameObject padre)
    {
        GameObject prefab = Obj(nombre, padre);
        prefab.AddComponent<AudioSource>();
        return prefab;
    }

    private static Efectos_scrptable Efecto(string nombre, string descripcion)
    {
        Efectos_scrptable efecto = ScriptableObject.CreateInstance<Efectos_scrptable>();
        efecto.name = nombre;
        // Texture and sprite names are lowercased: Paraguas gives a texture named paraguas and a
        // sprite named jugador_paraguas.
        Host.Set(efecto, ("nombre", nombre), ("descripcion", descripcion), ("sprite_objeto", new Texture2D(1, 1) { name = nombre.ToLower() }),
            ("sprite_player", new Sprite { name = "jugador_" + nombre.ToLower() }), ("efecto_num", 1f), ("util", true));
        return efecto;
    }

    private static AnimationCurve Curva(params float[] valores)
    {
        // Values are spread evenly over time 0 to 1, so Curva(0, 1, -1, 0) puts keys at 0, 1/3,
        // 2/3 and 1.
        AnimationCurve curva = new AnimationCurve(valores.Select((valor, i) => new Keyframe(i / (valores.Length - 1f), valor)).ToArray());
        // Looping on both sides repeats the shape outside 0 to 1.
        curva.preWrapMode = curva.postWrapMode = WrapMode.Loop;
        return curva;
    }

    private static componente_texto Dialogo(GameObject objeto, TextDialoge dialogo, bool destruir, params Texto_SO[] lineas)
    {
        // The lines become the list that componente_texto steps through with its index.
        return Add<componente_texto>(objeto, ("textos", lineas.ToList()), ("destroy_and_replace", destruir), ("textDialoge", dialogo));
    }

    private Texto_SO Linea(Typetext tipo, VelocityText velocidad, string es, string en, TypeDialog dialogo = TypeDialog.Standar, bool pass = false)
    {
        // Every line is spoken by the same villager with the shared placeholder assets. Only the
        // texts, style, speed, dialogue type and pass flag differ.
        return new Texto_SO
        {
            Nombre = "Aldeano", Nombre_en = "Villager", Texto = es, Texto_en = en, Tipo_text = tipo, Velocity = velocidad, Tipo_dialogo = dialogo,
            Pass = pass, Marco = marco, Marco_nombre = marco_nombre, Personaje = aldeano, Audio = voz,
        };
    }
}

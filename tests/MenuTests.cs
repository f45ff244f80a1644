using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization.Settings;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Juego
{
    [Fact]
    public void Escape_pauses_into_the_menu_and_escape_again_slides_it_out_and_resumes()
    {
        Abrir_Menu();
        Assert.True(Find("menu").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(escena.Player.Controls.Player.Menu.enabled);

        escena.Key(KeyCode.Escape);
        Host.Run(0.1f);
        Assert.True(Find("menu").activeSelf);
        // At 0.1 seconds the left panel is still sliding out toward its closed x of 500, and the
        // menu stays active until it lands.
        Assert.InRange(Find("panel_izquierda").transform.localPosition.x, -249, 499);
        Host.Run(0.2f);
        Assert.False(Find("menu").activeSelf);
        Assert.Equal(500, Find("panel_izquierda").transform.localPosition.x);
        // By 0.3 seconds the slide has finished: the menu is hidden, time runs again and the
        // player's Menu action is back on.
        Assert.Equal(1, Time.timeScale);
        Assert.True(escena.Player.Controls.Player.Menu.enabled);
    }

    [Fact]
    public void Menu_buttons_slide_their_panel_in_then_out_and_back_slides_all_out()
    {
        Abrir_Menu();
        // Each button toggles its own panel: a slide of 0.3 seconds lands it at y 0 when it opens
        // and at y -455 when it closes, and the closed panel is also deactivated.
        foreach ((string boton, string panel) in new[] { ("Inventario", "panel_Inventario"), ("Mazos", "panel_mazos"), ("Opciones", "panel_options") })
        {
            escena.Click(boton);
            Assert.False(Find("selector").activeSelf);
            Host.Run(0.3f);
            Assert.Equal(0, Y(panel));
            Assert.True(Find(panel).activeSelf);
            Assert.Equal(boton, EventSystem.current.currentSelectedGameObject.name);
            escena.Click(boton);
            Host.Run(0.3f);
            Assert.Equal(-455, Y(panel));
            Assert.False(Find(panel).activeSelf);
        }

        escena.Click("Mazos");
        Host.Run(0.3f);
        // Backspace closes the open panel, brings the selector back and plays a single "negado"
        // sound.
        escena.Key(KeyCode.Backspace);
        Host.Run(0.3f);
        Assert.Equal(-455, Y("panel_mazos"));
        Assert.False(Find("panel_mazos").activeSelf);
        Assert.True(Find("selector").activeSelf);
        Assert.Equal(1, Clones("negado"));
    }

    [Fact]
    public void Select_and_accept_play_the_menu_sounds()
    {
        Abrir_Menu();
        escena.Key(KeyCode.UpArrow);
        Assert.Equal(1, Clones("selector_normal"));
        escena.Key(KeyCode.Z);
        // One from the menu's Accept, one from the main panel opening its inventory.
        Assert.Equal(2, Clones("aceptar"));
    }

    [Fact]
    public void Controls_panel_slides_in_with_the_menu_input_off_until_it_lands()
    {
        Opciones();
        InputMaster controles = Find<New_Menu>("menu").Controls1;
        escena.Click("Controles");
        Host.Frame();
        Assert.False(controles.UIMenus.Menu.enabled);
        // One frame in, the panel is between 455 and 0, and the menu input stays off until it
        // reaches 0.
        Assert.InRange(Y("panel_controles"), 1, 454);
        Host.Run(0.3f);
        Assert.True(controles.UIMenus.Menu.enabled);
        Assert.Equal(0, Y("panel_controles"));
        Assert.False(Find("panel_options").activeSelf);
        Assert.True(Find("selector").activeSelf);
    }

    [Fact]
    public void Quit_button_and_the_exit_panel_first_row_quit()
    {
        int salidas = 0;
        Application.quitting += () => salidas++;
        Abrir_Menu();
        escena.Click("Salir");
        Assert.Equal(1, salidas);

        // Three presses take the main panel from row 1 to row 4, and Z opens the exit panel.
        // Because that panel starts on row 2, one Up selects row 1, which quits.
        for (int i = 0; i < 3; i++)
        {
            escena.Key(KeyCode.DownArrow);
        }
        escena.Key(KeyCode.Z);
        escena.Key(KeyCode.UpArrow);
        escena.Key(KeyCode.Z);
        Assert.Equal(2, salidas);
    }

    [Fact]
    public void Settings_change_the_screen_volumes_quality_light_and_language()
    {
        Opciones();
        TMP_Text etiqueta = Find<TMP_Text>("Resolucion");
        Assert.Equal("1920X1080", etiqueta.text);
        escena.Click("Resolucion_arriba");
        Assert.Equal("1920X1080", etiqueta.text);
        escena.Click("Resolucion_abajo");
        // Down steps through 1920, 1280 and 640 and stops at 640. One Up from 640X360 therefore
        // gives 1280X720.
        Assert.Equal("1280X720", etiqueta.text);
        Assert.Equal(1280, Screen.width);
        escena.Click("Resolucion_abajo");
        escena.Click("Resolucion_abajo");
        Assert.Equal("640X360", etiqueta.text);
        escena.Click("Resolucion_arriba");
        Assert.Equal(720, Screen.height);

        escena.Click("Pantalla_completa");
        Assert.False(Screen.fullScreen);
        escena.Click("Pantalla_completa");
        Assert.True(Screen.fullScreen);

        string[] listas = { "Volumen_musica", "Volumen_sonidos", "Volumen_dialogos", "Volumen_master" };
        float[] decibelios = { 10, 0, -10, -99 };
        for (int lista = 0; lista < listas.Length; lista++)
        {
            for (int i = 0; i < decibelios.Length; i++)
            {
                escena.Click(listas[lista], i);
                for (int otro = 0; otro < listas.Length; otro++)
                {
                    escena.Mixer.GetFloat(Escena.Parametros[otro], out float valor);
                    // Option i of a list sets its parameter to decibelios[i]. Lists already tested
                    // keep -99 from their last option, and lists not yet reached stay at 0.
                    Assert.Equal(otro == lista ? decibelios[i] : otro < lista ? -99 : 0, valor);
                }
            }
        }

        escena.Click("Calidad", 0);
        // The quality options run in reverse order: option 0 gives level 2 and option 2 gives
        // level 0. Option 3 leaves the level unchanged.
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        escena.Click("Calidad", 2);
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        escena.Click("Calidad", 3);
        Assert.Equal(0, QualitySettings.GetQualityLevel());

        escena.Click("Iluminacion", 1);
        Assert.Equal(0.25f, Find<Image>("iluminacion").color.a);
        escena.Click("Iluminacion", 0);
        Assert.Equal(0f, Find<Image>("iluminacion").color.a);

        escena.Click("Idioma", 0);
        Assert.Same(escena.English, LocalizationSettings.SelectedLocale);
        escena.Click("Idioma", 2);
        // Option 2 leaves the locale unchanged, as option 3 does for quality.
        Assert.Same(escena.English, LocalizationSettings.SelectedLocale);
        escena.Click("Idioma", 1);
        Assert.Same(escena.Spanish, LocalizationSettings.SelectedLocale);
    }

    [Fact]
    public void Main_panel_moves_between_its_rows_opens_them_and_shows_the_world()
    {
        Abrir_Menu();
        Host.Frame();
        Assert.Equal("Pueblo", Find<Text>("nombre").text);
        Assert.Equal("3", Find<Text>("Efectos").text);
        Assert.Equal("2", Find<Text>("Eventos").text);
        Assert.Equal("True", Find<Text>("Seguro").text);
        Assert.Equal("True", Find<Text>("Visitado").text);
        Assert.Equal("Medio", Find<Text>("Tamaño").text);
        Assert.Equal(escena.Mundo.getdescripcion(), Find<Text>("descripcion").text);
        Assert.Same(escena.Mundo.Getfotomapa(), Find<RawImage>("foto").texture);

        escena.Key(KeyCode.UpArrow);
        // Rows sit 40 apart, from y 60 down to -60. Pressing Up on row 1 or Down on row 4 plays
        // "selector_negado" and does not move the selector.
        Assert.Equal(60, Y("selector_principal"));
        Assert.Equal(1, Clones("selector_negado"));
        for (int i = 0; i < 4; i++)
        {
            escena.Key(KeyCode.DownArrow);
        }
        Assert.Equal(-60, Y("selector_principal"));
        Assert.Equal(2, Clones("selector_negado"));

        escena.Key(KeyCode.Z);
        Assert.True(Find("menu_salida").activeSelf);
        Assert.False(Find("menu_principal").activeSelf);
        escena.Key(KeyCode.X);
        // Rows 3 and 2 refuse with "negado" and keep the main panel open. Only row 1 opens the
        // inventory.
        for (int fila = 3; fila > 1; fila--)
        {
            escena.Key(KeyCode.UpArrow);
            escena.Key(KeyCode.Z);
            Assert.True(Find("menu_principal").activeSelf);
        }
        Assert.Equal(2, Clones("negado"));
        escena.Key(KeyCode.UpArrow);
        escena.Key(KeyCode.Z);
        Assert.True(Find("menu_Inventario").activeSelf);
        Assert.False(Find("menu_principal").activeSelf);
    }

    [Fact]
    public void Exit_panel_goes_back_to_the_main_panel_on_row_two_or_x()
    {
        Abrir_Menu();
        for (int i = 0; i < 3; i++)
        {
            escena.Key(KeyCode.DownArrow);
        }
        menu_principal_personal principal = Find<menu_principal_personal>("menu_principal");
        foreach (KeyCode tecla in new[] { KeyCode.Z, KeyCode.X })
        {
            escena.Key(KeyCode.Z);
            Assert.False(principal.getfocus());
            escena.Key(KeyCode.UpArrow);
            escena.Key(KeyCode.DownArrow);
            escena.Key(tecla);
            Assert.True(Find("menu_principal").activeSelf);
            Assert.False(Find("menu_salida").activeSelf);
            Assert.True(principal.getfocus());
        }
        // Leaving from row 1 puts the selector back on row 2 the next time.
        escena.Key(KeyCode.Z);
        escena.Key(KeyCode.UpArrow);
        escena.Key(KeyCode.X);
        escena.Key(KeyCode.Z);
        Assert.Equal(-20, Y("selector_salir"));
    }

    [Fact]
    public void Inventory_lists_the_world_effects_and_dresses_the_player()
    {
        Abrir_Menu();
        escena.Key(KeyCode.Z);
        Host.Frame();
        Assert.Equal("Paraguas", Find<Text>("fila_1").text);
        Assert.Equal("Gato", Find<Text>("fila_3").text);
        // The world has three effects, so the fourth row stays empty.
        Assert.Equal("", Find<Text>("fila_4").text);
        Assert.Equal("Te protege de la lluvia.", Find<Text>("descripcion_efecto").text);

        escena.Key(KeyCode.UpArrow);
        Assert.Equal(1, Clones("selector_negado"));
        // The selector stops on the last filled row, so the third Down is refused and the selector
        // ends on the cat.
        for (int i = 0; i < 3; i++)
        {
            escena.Key(KeyCode.DownArrow);
        }
        Assert.Equal(-20, Y("selector_inventario"));
        Assert.Equal(2, Clones("selector_negado"));
        Assert.Equal("Te deja ver en la noche.", Find<Text>("descripcion_efecto").text);
        Assert.Equal("gato", Find<RawImage>("imagen_efecto").texture.name);

        // Z puts the selected effect on the player, and X returns to the main panel.
        escena.Key(KeyCode.Z);
        escena.Key(KeyCode.X);
        Assert.True(Find("menu_principal").activeSelf);
        Assert.False(Find("menu_Inventario").activeSelf);
        Assert.Equal("jugador_gato", Find<Image>("jugador").sprite.name);
    }

    [Fact]
    public void Portal_takes_the_player_to_its_scene_and_place()
    {
        escena.Walk("Portal");
        Host.Frame();
        // During the transition the screen is black and the menu input is off. After 0.6 seconds
        // the player is in the new scene at the portal's place.
        Assert.True(escena.Player.Gettransitions().Gettransitionwait());
        Assert.True(Find("pantalla_negra").activeSelf);
        Assert.False(escena.Player.Controls.Player.Menu.enabled);
        Host.Run(0.6f);
        Assert.Equal("Bosque", SceneManager.GetActiveScene().name);
        Assert.Equal(new Vector3(-8, 2, -1), escena.Player.transform.position);
        Assert.False(escena.Player.Gettransitions().Gettransitionwait());
        Assert.False(Find("pantalla_negra").activeSelf);
        Assert.True(escena.Player.Controls.Player.Menu.enabled);
    }

    [Fact]
    public void Sound_clones_are_gone_after_their_duration_while_paused()
    {
        Abrir_Menu();
        escena.Key(KeyCode.UpArrow);
        // Time.timeScale is 0 here, yet the clone is gone between 0.9 and 1.1 seconds.
        Host.Run(0.9f);
        Assert.Equal(1, Clones("selector_normal"));
        Host.Run(0.2f);
        Assert.Equal(0, Clones("selector_normal"));
    }
}

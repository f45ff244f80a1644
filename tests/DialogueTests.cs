/*
 * Plays the dialogue system through the scene that Juego builds. Walking the player into an NPC
 * opens its dialogue, and key presses and timed runs drive it. The checks read the dialogue
 * TMP_Text, whose typed letters stand before a transparent colour tag. The helpers set the NPC's
 * line before opening it and compare the mesh on screen with a freshly built still layout.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class DialogueTests : Juego
{
    /// <summary>
    /// Everything after this tag is drawn fully transparent, so the tag marks how far typing has
    /// reached.
    /// </summary>
    private const string Oculto = "<color=#00000000>";

    private TMP_Text Texto => Find<TMP_Text>("TextDialoge");

    /// <summary>The letters typed so far: what stands before the transparent colour tag.</summary>
    private int Letras => Texto.text.Split(Oculto)[0].Length;

    private componente_texto Npc => Find<componente_texto>("NPC");

    /// <summary>Opens the NPC's dialogue on that line, as it does when it is left there.</summary>
    private void Hablar(int linea)
    {
        // Set before the walk, because opening carries on from the dialogue's current line.
        Npc.Index = linea;
        escena.Walk("NPC");
    }

    [Fact]
    public void Letters_appear_one_by_one_with_a_sound_each_and_faster_while_z_is_held()
    {
        escena.Walk("NPC");
        Assert.False(escena.Player.Controls.Player.Menu.enabled);
        Assert.True(Find("pantalla_texto").activeSelf);
        Assert.Equal("H" + Oculto + "ola, viajero. Bienvenido al pueblo.", Texto.text);
        Assert.Equal(1, Clones("letra"));

        Host.Run(0.3f);
        // Minus one for the letter shown on opening; the next two counts subtract the letters that
        // came before them in the same way.
        int normal = Letras - 1;
        Assert.InRange(Clones("letra"), 1, 2);
        Host.Press(KeyCode.Z);
        Host.Run(0.3f);
        int rapido = Letras - 1 - normal;
        Host.Release(KeyCode.Z);
        Host.Run(0.3f);
        int despues = Letras - 1 - normal - rapido;
        Assert.True(rapido > normal, $"{rapido} letters held against {normal}");
        Assert.True(despues < rapido, $"{despues} letters after release against {rapido}");
    }

    [Fact]
    public void English_lines_are_finished_with_x_restarted_with_r_and_advanced_with_z()
    {
        Opciones();
        // Picking the first Idioma entry and then closing the menu switches the dialogue to the
        // English lines checked below.
        escena.Click("Idioma", 0);
        escena.Key(KeyCode.Escape);
        Host.Run(0.3f);

        escena.Walk("NPC");
        Assert.Equal("Villager", Find<TMP_Text>("nombre_personaje").text);
        escena.Key(KeyCode.X);
        Assert.Equal("Hello, traveller. Welcome to the village.", Texto.text);
        escena.Key(KeyCode.R);
        Assert.StartsWith("H" + Oculto + "ello", Texto.text);
        Assert.EndsWith("Welcome to the village.", Texto.text);

        escena.Key(KeyCode.X);
        // Z on a fully typed line moves the dialogue on to its next line.
        escena.Key(KeyCode.Z);
        Assert.Equal(1, Npc.Index);
        // The next line is a Pass line: once typed, it goes on to the one after by itself.
        Host.Run(1.5f);
        Assert.Equal(2, Npc.Index);
        Assert.Contains("I", Texto.text.Split(Oculto)[0]);
    }

    [Fact]
    public void Yes_follows_its_dialogue_types_it_whole_and_the_close_destroys_both()
    {
        Hablar(7);
        Host.Run(1.5f);
        Assert.True(Find("opciones").activeSelf);
        Assert.Equal("No", EventSystem.current.currentSelectedGameObject.name);

        escena.Select("Si");
        escena.Key(KeyCode.Z);
        Assert.False(Find("opciones").activeSelf);
        Assert.StartsWith("¡", Texto.text);
        // A press while the chosen line is typing only speeds it up.
        escena.Key(KeyCode.Z);
        Assert.True(Find("pantalla_texto").activeSelf);
        Assert.Contains(Oculto, Texto.text);
        Host.Run(1);
        // Once the Si line is fully typed, the tag stays at the end with nothing left after it to
        // hide.
        Assert.Equal("¡Entonces no vuelvas!" + Oculto, Texto.text);

        escena.Key(KeyCode.Z);
        Assert.False(Find("pantalla_texto").activeSelf);
        Assert.True(escena.Player.Controls.Player.Menu.enabled);
        Assert.Null(Npc);
        Assert.Null(Find<componente_texto>("NPC_si"));
        Assert.NotNull(Find<componente_texto>("NPC_no"));
    }

    [Fact]
    public void No_follows_the_narrator_line_and_the_close_keeps_the_dialogues()
    {
        Hablar(7);
        Host.Run(1.5f);
        // A mouse click on nothing clears the selection: accept then takes the default answer.
        escena.Select(null);
        escena.Key(KeyCode.Z);
        // The No branch opens on a narrator line, so the name frame and portrait are hidden and
        // the text aligns to the top.
        Assert.False(Find("marco_nombre").activeSelf);
        Assert.False(Find("retrato").activeSelf);
        Assert.Equal(VerticalAlignmentOptions.Top, Texto.verticalAlignment);
        Host.Run(2);
        Assert.Equal("El aldeano vuelve a su trabajo." + Oculto, Texto.text);

        escena.Key(KeyCode.Z);
        Assert.False(Find("pantalla_texto").activeSelf);
        Assert.NotNull(Npc);
        Assert.NotNull(Find<componente_texto>("NPC_no"));
    }

    [Fact]
    public void Effect_lines_move_the_letters_and_style_follows_each_line()
    {
        foreach (int linea in new[] { 1, 4, 5, 6 })
        {
            Assert.True(Movidas(linea, false), "line " + linea);
        }
        // Spaces have no quad: the first letter of "El viento sopla." moves once, by its own phase.
        Assert.Equal(Mathf.Cos(Time.time * 2.5f), Texto.canvasRenderer.mesh.vertices[0].x - Texto.mesh.vertices[0].x, 3);
        Assert.True(Movidas(7, true), "Angry line");
        Assert.Equal(FontStyles.UpperCase, Texto.fontStyle);
        Assert.False(Movidas(0, false), "Standar line");

        escena = new Escena();
        Hablar(2);
        Host.Frame();
        Assert.Equal(FontStyles.LowerCase, Texto.fontStyle);
        Assert.Equal(22, Texto.fontSize);
        // X finishes the line and Z moves on; each new line sets its own font style and size.
        escena.Key(KeyCode.X);
        escena.Key(KeyCode.Z);
        Assert.Equal(FontStyles.UpperCase, Texto.fontStyle);
        Assert.Equal(32, Texto.fontSize);
        escena.Key(KeyCode.X);
        escena.Key(KeyCode.Z);
        Assert.Equal(FontStyles.Normal, Texto.fontStyle);
    }

    /// <summary>Whether the mesh shown for that line, a moment after it opens, differs from its still layout.</summary>
    private bool Movidas(int linea, bool si)
    {
        escena = new Escena();
        Hablar(linea);
        if (si)
        {
            Host.Run(1.5f);
            escena.Select("Si");
            escena.Key(KeyCode.Z);
        }
        // Lets the effect run so that the mesh on screen, if any, has already been moved.
        Host.Run(0.3f);
        // Null when nothing was ever sent to the renderer, which counts as not moved.
        Vector3[] mostrado = Texto.canvasRenderer.mesh?.vertices;
        // Rebuilds the still layout into Texto.mesh so it can be compared with the mesh on screen.
        Texto.ForceMeshUpdate();
        return mostrado != null && !mostrado.SequenceEqual(Texto.mesh.vertices);
    }
}

/*
 * Reads commands from standard input against one Escena until the input ends or quitting sets
 * salir. The first word picks the command, and any other word is taken as a key name for
 * Escena.Key. The culture is made invariant so that "wait 0.5" parses the same everywhere. A
 * failing command prints its error message, and the loop goes on.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization.Settings;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start: does the engine's part. It builds the scene, then turns each typed line into key
// presses, clicks and frames at 60 a second, until the input ends or the game quits.
CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Escena escena = new Escena();
bool salir = false;
// Checked before each line is read, so the line that quits is the last one handled.
Application.quitting += () => salir = true;
Console.WriteLine("Commands: KEY, hold KEY, release KEY, wait SECONDS, click NAME [N], select [NAME], walk NAME, show.");
for (string linea; !salir && (linea = Console.ReadLine()) != null;)
{
    // An empty or blank line gives no parts and does nothing.
    string[] partes = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (partes.Length == 0 ? "" : partes[0])
        {
            case "": break;
            // Hold and release each run one frame, so a key held this way stays down across waits
            // until it is released.
            case "hold": Host.Press(Tecla(partes[1])); Host.Frame(); break;
            case "release": Host.Release(Tecla(partes[1])); Host.Frame(); break;
            case "wait": Host.Run(float.Parse(partes[1])); break;
            // The option index is optional and defaults to 0.
            case "click": escena.Click(partes[1], partes.Length > 2 ? int.Parse(partes[2]) : 0); Host.Frame(); break;
            case "select": escena.Select(partes.Length > 1 ? partes[1] : null); break;
            case "walk": escena.Walk(partes[1]); Host.Frame(); break;
            case "show": Mostrar(escena); break;
            default: escena.Key(Tecla(partes[0])); break;
        }
    }
    catch (Exception error)
    {
        // A missing argument, a bad number or an unknown name all end here, and the next line is
        // still read.
        Console.WriteLine("error: " + error.Message);
    }
}

static KeyCode Tecla(string nombre)
{
    // Key names match KeyCode case-insensitively; None is refused.
    return Enum.TryParse(nombre, true, out KeyCode tecla) && tecla != KeyCode.None ? tecla : throw new ArgumentException("no such command or key: " + nombre);
}

// What the screen shows: every visible object with its position, text, picture and colour, then the
// engine's settings.
static void Mostrar(Escena escena)
{
    foreach (GameObject raiz in escena.Raices)
    {
        Objeto(raiz, 0);
    }
    Console.WriteLine($"scene {SceneManager.GetActiveScene().name}, time scale {Time.timeScale}, resolution {Screen.width}X{Screen.height}, " +
        $"full screen {Screen.fullScreen}, quality {QualitySettings.GetQualityLevel()}, locale {LocalizationSettings.SelectedLocale?.name}, " +
        string.Join(", ", Escena.Parametros.Select(parametro => escena.Mixer.GetFloat(parametro, out float valor) ? parametro + " " + valor : parametro)));
}

static void Objeto(GameObject objeto, int nivel)
{
    // An inactive object hides its whole subtree, active children included.
    if (!objeto.activeSelf)
    {
        return;
    }
    // Two spaces of indent per level, then the local position as x and y.
    string linea = new string(' ', 2 * nivel) + objeto.name + " " + (Vector2)objeto.transform.localPosition;
    if (objeto.GetComponent<Text>() is Text texto)
    {
        linea += " \"" + texto.text + "\"";
    }
    if (objeto.GetComponent<TMP_Text>() is TMP_Text tmp)
    {
        linea += $" \"{Visible(tmp)}\" size {tmp.fontSize}";
    }
    if (objeto.GetComponent<Image>() is Image imagen)
    {
        linea += $" {imagen.sprite?.name} {imagen.color}";
    }
    if (objeto.GetComponent<RawImage>() is RawImage raw && raw.texture != null)
    {
        linea += " " + raw.texture.name;
    }
    if (EventSystem.current?.currentSelectedGameObject == objeto)
    {
        linea += " [selected]";
    }
    Console.WriteLine(linea);
    for (int i = 0; i < objeto.transform.childCount; i++)
    {
        Objeto(objeto.transform.GetChild(i).gameObject, nivel + 1);
    }
}

// Rich-text tags left out, what follows a transparent colour tag hidden, the style's case applied.
static string Visible(TMP_Text tmp)
{
    // A transparent colour tag cuts the rest of its line, so "Hola<color=#00000000>, viajero"
    // shows as Hola. The remaining tags are stripped next.
    string texto = System.Text.RegularExpressions.Regex.Replace(tmp.text, "<color=#00000000>.*", "");
    texto = System.Text.RegularExpressions.Regex.Replace(texto, "<[^>]*>", "");
    return tmp.fontStyle == FontStyles.UpperCase ? texto.ToUpper() : tmp.fontStyle == FontStyles.LowerCase ? texto.ToLower() : texto;
}

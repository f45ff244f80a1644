/*
 * Builds the game's keyboard actions for three maps. Each action is made through Accion, which
 * also records it in one shared list. Enable and Disable walk that list, so they switch every
 * action of this instance together and no action of another instance. Maps that bind the same key,
 * such as escape in Player and UIMenus or z in UIMenus and Dialoge, hold separate InputAction
 * objects, and each object has its own handlers.
 */
using System.Collections.Generic;
using UnityEngine.InputSystem;

/// <summary>
/// The game's input actions, in the shape of the class that the Input System generates from the
/// project's actions asset: the Player, UIMenus and Dialoge maps. Every instance has actions of
/// its own; Enable and Disable switch all of them.
/// </summary>
public class InputMaster
{
    private readonly List<InputAction> acciones = new List<InputAction>();

    public PlayerActions Player { get; }
    public UIMenusActions UIMenus { get; }
    public DialogeActions Dialoge { get; }

    public InputMaster()
    {
        Player = new PlayerActions { Menu = Accion("Menu", "escape") };
        UIMenus = new UIMenusActions
        {
            Menu = Accion("Menu", "escape"),
            Back = Accion("Back", "backspace"),
            Select = Accion("Select", "upArrow", "downArrow"),
            Accept = Accion("Accept", "z")
        };
        Dialoge = new DialogeActions
        {
            AceptarAcelerar = Accion("AceptarAcelerar", "z"),
            All_dialoge = Accion("All_dialoge", "x"),
            Restart__dialoge = Accion("Restart__dialoge", "r")
        };
    }

    /// <summary>
    /// The first key goes into the constructor's binding and each later key is added after it, so
    /// Select ends up bound to both upArrow and downArrow. At least one key is needed, since an
    /// empty list makes teclas[0] throw.
    /// </summary>
    private InputAction Accion(string nombre, params string[] teclas)
    {
        InputAction accion = new InputAction(nombre, binding: "<Keyboard>/" + teclas[0]);
        for (int i = 1; i < teclas.Length; i++)
        {
            accion.AddBinding("<Keyboard>/" + teclas[i]);
        }
        // Enable and Disable reach only the actions recorded here.
        acciones.Add(accion);
        return accion;
    }

    public void Enable()
    {
        foreach (InputAction accion in acciones)
        {
            accion.Enable();
        }
    }

    public void Disable()
    {
        foreach (InputAction accion in acciones)
        {
            accion.Disable();
        }
    }

    public class PlayerActions
    {
        public InputAction Menu { get; init; }
    }

    public class UIMenusActions
    {
        public InputAction Menu { get; init; }
        public InputAction Back { get; init; }
        public InputAction Select { get; init; }
        public InputAction Accept { get; init; }
    }

    public class DialogeActions
    {
        public InputAction AceptarAcelerar { get; init; }
        public InputAction All_dialoge { get; init; }
        public InputAction Restart__dialoge { get; init; }
    }
}

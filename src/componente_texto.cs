using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One dialogue: its lines and the line it is on. Walking into its trigger opens it in the
/// dialogue box.
/// </summary>
public class componente_texto : MonoBehaviour
{
    [SerializeField]
    private List<Texto_SO> textos;
    /// <summary>
    /// The line the dialogue is on; opening it again carries on from there.
    /// </summary>
    [SerializeField]
    private int index;
    [SerializeField]
    private bool destroy_and_replace;
    [SerializeField]
    private TextDialoge textDialoge;

    public List<Texto_SO> Textos
    {
        get { return textos; }
        set { textos = value; }
    }
    public int Index
    {
        get { return index; }
        set { index = value; }
    }
    public bool Destroy_and_replace
    {
        get { return destroy_and_replace; }
        set { destroy_and_replace = value; }
    }

    public bool indexMayor()
    {
        return index >= textos.Count - 1;
    }

    /// <summary>
    /// The reverse of TextDialoge.Cerrar: player controls off, the dialogue screen shown.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject == Player.instancia.gameObject)
        {
            Player.instancia.Controls.Disable();
            textDialoge.Pantalla_texto.SetActive(true);
            textDialoge.Firsttext(this);
        }
    }
}

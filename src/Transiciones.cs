using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Takes the player through a portal: controls off, the black overlay for a short while when the
/// portal animates, the portal's scene loaded and the player put at the portal's place.
/// </summary>
public class Transiciones : MonoBehaviour
{
    [SerializeField]
    private Image pantalla_negra;

    private bool transitionwait;

    public bool Gettransitionwait()
    {
        return transitionwait;
    }

    public void Transicion(Portales portal)
    {
        StartCoroutine(Cruzar(portal));
    }

    private IEnumerator Cruzar(Portales portal)
    {
        transitionwait = true;
        Player.instancia.Controls.Disable();
        if (portal.getanimation())
        {
            pantalla_negra.gameObject.SetActive(true);
            yield return new WaitForSecondsRealtime(0.5f);
        }
        SceneManager.LoadScene(portal.getescena());
        // The scene is loaded at the next frame, so the player is placed after it.
        yield return null;
        transform.position = portal.getlugar();
        pantalla_negra.gameObject.SetActive(false);
        Player.instancia.Controls.Enable();
        transitionwait = false;
    }
}

/*
 * Holds a portal's target scene name, an animation flag, a Lado value and a position that defaults
 * to (0, 0, -1), all set in the inspector and read through getters.
 */
using UnityEngine;

public class Portales : MonoBehaviour
{
    [SerializeField]
    private string escena;
    [SerializeField]
    private bool anim;
    [SerializeField]
    Vector3 lugar = new Vector3(0f, 0f, -1f);
    
    [SerializeField]
    private Lado lado;

    public string getescena()
    {
        return escena;
    }

    public Lado getlado()
    {
        return lado;
    }

    public bool getanimation()
    {
        return anim;
    }
    public Vector3 getlugar()
    {
        return lugar;
    }
}

/*
 * Four inspector-assigned sound prefabs: accept, denied, normal selector and denied selector.
 */
using UnityEngine;

public class Sonidos_menu : MonoBehaviour

{
    [SerializeField]
    public GameObject aceptar;

    [SerializeField]
    public GameObject negado;

    [SerializeField]
    public GameObject selector_normal;

    [SerializeField]
    public GameObject selector_negado;
}

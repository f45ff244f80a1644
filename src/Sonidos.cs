/*
 * Plays one-shot sounds by spawning a prefab at a position and destroying the clone after a delay.
 */
using System.Collections; 
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class Sonidos : MonoBehaviour
{
  
    [SerializeField]
    private AudioMixerGroup dialogogrupo;
    public void Sonido(GameObject prefab, Vector3 position,float duration=1)
    {
        GameObject tempgameobject = Instantiate(prefab, position, Quaternion.identity);
        // The clone sits under this object's parent rather than under this object.
        tempgameobject.transform.parent = transform.parent;
        StartCoroutine(EliminateClone(tempgameobject, duration));
    }
    private IEnumerator EliminateClone(GameObject clone, float timed) //corrutina para elimijnar sonidos
    {
        // Realtime wait, so the clone is still removed while Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(timed);
        Destroy(clone);
    }
}

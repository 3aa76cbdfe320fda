/*
 * Once enabled, checks the attached particle system every half second, including its child
 * systems. When none are alive, it either deactivates or destroys its game object.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive ()
    {
        while (true) {
            yield return new WaitForSeconds(0.5f);
            if (!GetComponent<ParticleSystem>().IsAlive(true)) {
                // Deactivating keeps the object for reuse, and OnEnable starts the check again
                // when it is reactivated.
                if (OnlyDeactivate) {
                    gameObject.SetActive(false);
                } else
                    GameObject.Destroy(gameObject);
                break;
            }
        }
    }

}

/*
 * Spins the object about its local Z axis at speed degrees per second.
 */
using UnityEngine;

public class UIxRotate : MonoBehaviour {

    public float speed;

    void Start() {
    }

    void Update() {
        transform.Rotate(Vector3.forward, Time.deltaTime * speed); 
    }
}

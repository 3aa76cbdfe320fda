/*
 * Declares a MonoBehaviour whose empty Start hook gives it no runtime behaviour.
 */
using UnityEngine;

public class Example : MonoBehaviour {

  void Start () {}
}

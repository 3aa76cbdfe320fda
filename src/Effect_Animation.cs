/*
 * Queues the named clip on the legacy Animation component at start and loops it at AnimationSpeed,
 * with AnimationFrame used as the start time in seconds.
 */
using UnityEngine;

public class Effect_Animation : MonoBehaviour {
    public float AnimationFrame = 0;
    public float AnimationSpeed = 1;
    public string AnimationName = string.Empty;
    void Start () {
        AnimationState state = animation.PlayQueued(AnimationName);
        state.speed = AnimationSpeed;
        state.time = AnimationFrame;
        state.wrapMode = WrapMode.Loop;
    }
}

using UnityEngine;

/// <summary>
/// An empty component with no behaviour.
/// </summary>
public class GameReward : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }
}

/*
 * Keeps this component's GameObject alive across scene loads.
 */
using UnityEngine;

public class DonDestroyOnLoad : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}

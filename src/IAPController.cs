/*
 * Creates one IAPManager in Awake and exposes it to other components.
 */
using UnityEngine;

public class IAPController : MonoBehaviour
{

    [HideInInspector]
    public IAPManager iapManager;

    void Awake()
    {
        iapManager = new IAPManager();
    }
}

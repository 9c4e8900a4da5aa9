// Stand-in for 2DVLS (2D Volumetric Lights): Light2D holds its values and keeps the registered
// event listeners; no light is rendered and no object is detected, so events come only from
// Light2D.RaiseEvent (for a host or a test).
using System.Collections.Generic;
using UnityEngine;

public enum LightEventListenerType { OnEnter, OnStay, OnExit }

public delegate void Light2DEvent(Light2D lightObject, GameObject objectInLight);

public class Light2D : MonoBehaviour
{
    public Color LightColor = Color.white;
    public float LightRadius = 1f;
    public float LightConeStart;
    public float LightBeamSize = 1f;
    public float LightBeamRange = 1f;

    static readonly Dictionary<LightEventListenerType, List<Light2DEvent>> listeners = new Dictionary<LightEventListenerType, List<Light2DEvent>>();

    static List<Light2DEvent> ListFor(LightEventListenerType type)
    {
        List<Light2DEvent> l;
        if (!listeners.TryGetValue(type, out l)) listeners[type] = l = new List<Light2DEvent>();
        return l;
    }

    public static void RegisterEventListener(LightEventListenerType eventType, Light2DEvent eventMethod)
    {
        ListFor(eventType).Add(eventMethod);
    }

    public static void UnregisterEventListener(LightEventListenerType eventType, Light2DEvent eventMethod)
    {
        ListFor(eventType).Remove(eventMethod);
    }

    /// <summary>Calls every listener of the type with this light and the object.</summary>
    public static void RaiseEvent(LightEventListenerType eventType, Light2D lightObject, GameObject objectInLight)
    {
        foreach (Light2DEvent e in ListFor(eventType).ToArray()) e(lightObject, objectInLight);
    }
}

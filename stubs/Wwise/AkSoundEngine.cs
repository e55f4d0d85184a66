// Stand-in for the sound engine's AkSoundEngine: posting an event writes it to the console instead of playing it.
using System;
using UnityEngine;

public static class AkSoundEngine
{
    static string _lastEvent;
    static GameObject _lastObject;

    /// <summary>
    /// Writes "[sound] event (object name)". A repeat of the event just written, from the same
    /// object, is not written again (e.g. a music state posted every frame shows once per change).
    /// </summary>
    public static void PostEvent(string eventName, GameObject gameObject)
    {
        if (eventName == _lastEvent && ReferenceEquals(gameObject, _lastObject))
            return;

        _lastEvent = eventName;
        _lastObject = gameObject;
        Console.WriteLine("[sound] " + eventName + " (" + gameObject.name + ")");
    }
}

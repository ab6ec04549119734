// Stand-in for the UI toolkit's UIEventTrigger: the delegates a touch on this object runs.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onClick = new List<EventDelegate>();

    // A tap from the host: press, then click, if the object is shown. Returns whether it ran.
    public bool Tap()
    {
        if (!gameObject.activeInHierarchy) return false;
        EventDelegate.Execute(onPress);
        EventDelegate.Execute(onClick);
        return true;
    }
}

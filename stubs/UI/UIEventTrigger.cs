// Stand-in for the UI toolkit's UIEventTrigger: the delegates a touch on this object runs.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onClick = new List<EventDelegate>();
}

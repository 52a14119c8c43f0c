/*
 * A component contract: a settable parameter dictionary, the component's GameObject, and an OnInit
 * hook.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IPhonePageOwnedComp
{
    Dictionary<string, object> Params { get; set; }
    GameObject ComponentInstance { get; }
    void OnInit();
}

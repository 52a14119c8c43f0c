/*
 * Gives Application.persistentDataPath to code that holds this component.
 */
using UnityEngine;

public class IOPath : MonoBehaviour
{
    public string Path => Application.persistentDataPath;
}

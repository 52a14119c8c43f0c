/*
 * Stores a reference resolution, 1080 by 1920 by default, and on Awake puts itself in the static
 * instance field.
 */
using UnityEngine;

public class RTransform_Global : MonoBehaviour
{
    public static RTransform_Global instance;
    [SerializeField]
    public float ResolutionWidth = 1080;
    [SerializeField]
    public float ResolutionHeight = 1920;
    void Awake()
    {
        instance = this;
    }
}

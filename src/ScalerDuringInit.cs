using UnityEngine;

/// <summary>
/// Grows a freshly spawned object from nothing to its own scale over its first moments, then
/// removes itself.
/// </summary>
public class ScalerDuringInit : MonoBehaviour
{
    public float duration = 0.5f;

    private Vector3 scale;
    private float startTime;

    void Awake()
    {
        scale = transform.localScale;
        transform.localScale = Vector3.zero;
        startTime = Time.time;
    }

    void Update()
    {
        float part = (Time.time - startTime) / duration;
        if (part >= 1)
        {
            transform.localScale = scale;
            Destroy(this);
        }
        else
        {
            transform.localScale = scale * part;
        }
    }
}

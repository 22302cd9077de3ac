using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Single shared shake driver; Shake goes through the static instance.
/// </summary>
public class ScreenShakeEffect : MonoBehaviour
{
    public static ScreenShakeEffect instance;
    // Start is called before the first frame update
    void Start()
    {
        // If there is an instance, and it's not me, delete myself.
 
        if (instance != null && instance != this)
        {
            Destroy(this);
            return;
        }
        
        else 
        {
            
            instance = this;
        } 
    }
    /// <summary>
    /// Requires an instance to have run Start already, otherwise instance is null.
    /// </summary>
    public static void Shake(float duration, float radius)
    {
        instance.StartCoroutine(instance.ShakeEffect(duration, radius));
    }

    public IEnumerator ShakeEffect(float duration, float radius)
    {
        var t = 0.0f;
        while (t < duration)
        {
            // Offset is local, so the parent keeps its place and the object returns to zero
            // afterward.
            transform.localPosition = Random.onUnitSphere * radius;

            yield return null;
            t += Time.deltaTime;
        }
        transform.localPosition = Vector3.zero;
    }
        
        
}

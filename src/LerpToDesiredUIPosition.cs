/*
 * Slides a UI panel between its anchor and 272 units to the left, toggled by Space. Each frame it
 * covers ease_factor of the remaining gap, for example 0 to -27.2 and then -51.68, so the slide
 * speed depends on frame rate.
 */
using UnityEngine;

public class LerpToDesiredUIPosition : MonoBehaviour
{
    public float ease_factor = 0.1f;
    private RectTransform rt;
    private bool hidden;
    // Start is called before the first frame update
    void Start()
    {
        rt = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        ProcessControls();
        Vector2 desired_position = Vector2.zero;
        if (hidden) {
            desired_position = new Vector2(-272, 0);
        }
        rt.anchoredPosition += (desired_position - rt.anchoredPosition) * ease_factor;
    }

    void ProcessControls() {
        if (Input.GetKeyDown(KeyCode.Space)) {
            hidden = !hidden;
        }
    }
}

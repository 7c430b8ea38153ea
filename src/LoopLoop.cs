using UnityEngine;

public class LoopLoop : MonoBehaviour
{
    RectTransform rect;
    Vector3 startPosition;

    // Start is called before the first frame update
    void Start()
    {
        rect = GetComponent<RectTransform>();
        startPosition = rect.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Wraps time into a 5-second cycle, so the element slides 440 units left and then jumps
        // back, e.g. t=7.5 gives 220.
        float t = Time.time;
        while (t > 5f) t -= 5f;
        while (t < 0f) t += 5f;
        t /= 5f;
        rect.position = startPosition + 440f * (t * Vector3.left);
    }
}

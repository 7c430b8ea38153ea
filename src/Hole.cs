using UnityEngine;

public class Hole : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Sends the cue ball back to its spot instead of destroying it; other balls are destroyed, and
    /// their OnDestroy reports the pot.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        GameObject ball = collision.collider.gameObject;
        Cue cue = ball.GetComponent<Cue>();
        CueMulti cueMulti = ball.GetComponent<CueMulti>();
        if (cue)
        {
            cue.Removed();
        }
        else if (cueMulti)
        {
            cueMulti.Removed();
        }
        else
        {
            Destroy(ball);
        }
    }
}

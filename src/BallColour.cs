/*
 * Tags a ball with its colour, plays a click when it touches another ball, and handles a ball
 * leaving the table. Once a ball is at least 5 units from the origin, a cue ball is sent back
 * through its Removed method with a penalty message, and any other ball is destroyed. Destroying a
 * ball reports its colour to whichever game state object exists.
 */
using UnityEngine;

public class BallColour : MonoBehaviour
{
    public enum Colour
    {
        None,
        White,
        Black,
        Red,
        Yellow,
    };
    public Colour colour;
    public AudioSource clickNoise;

    // Start is called before the first frame update
    void Start()
    {
        // Takes the first audio source in the scene whose clip is named click3r; if none matches,
        // clickNoise keeps the value set in the Inspector.
        AudioSource[] sources = FindObjectsOfType<AudioSource>();
        foreach (AudioSource source in sources)
        {
            if (source.clip.name == "click3r")
            {
                clickNoise = source;
                break;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        double dist = transform.position.sqrMagnitude;
        // Comparing the squared length with 25 avoids a square root. A ball at (3, 4) has a
        // squared distance of 25, which is not below 25, so it counts as off the table.
        if (dist < 5f * 5f) return;
        Cue cue = gameObject.GetComponent<Cue>();
        CueMulti cueMulti = gameObject.GetComponent<CueMulti>();
        if (cue)
        {
            cue.Removed();
            GameState gameState = FindObjectOfType<GameState>();
            gameState.SetPenaltyText("Chipped the cue ball off the table. 2 shot penalty.");
        }
        else if (cueMulti)
        {
            cueMulti.Removed();
            GameStateMulti gameState = FindObjectOfType<GameStateMulti>();
            gameState.SetPenaltyText("Chipped the cue ball off the table. 2 shots.");
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        GameState gameState = FindObjectOfType<GameState>();
        if (gameState) gameState.Potted(colour);
        GameStateMulti gameStateMulti = FindObjectOfType<GameStateMulti>();
        if (gameStateMulti) gameStateMulti.Potted(colour);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        BallColour other = collision.gameObject.GetComponent<BallColour>();
        if (other)
        {
            // Volume scales with impact speed, so a relative speed of 4 plays at half volume.
            clickNoise.PlayOneShot(clickNoise.clip, collision.relativeVelocity.magnitude / 8f);
        }
    }
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Single-player cue ball: reads the mouse drag, fires the shot and charges first-contact fouls to
/// GameState.
/// </summary>
public class Cue : MonoBehaviour
{
    static float TAU = 2f * Mathf.PI;
    public enum RollingState
    {
        Rolling,
        HitSomething
    };
    public GameObject arrow;
    public Vector3 firstClick;
    public float force;
    private RollingState rollingState;
    private Rigidbody2D rb;
    private LineRenderer lr;
    private GameState game;
    private bool ignoreOneFrame;
    private float oldSpeed;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        lr = GetComponent<LineRenderer>();
        game = FindObjectOfType<GameState>();
        // Starts as HitSomething so no halt penalty fires before the first shot.
        rollingState = RollingState.HitSomething;
        ignoreOneFrame = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (game.gameOver) return;
        // The oldSpeed check means the penalty fires only on the frame the ball slows to rest, not
        // on every frame it sits still.
        if (rollingState == RollingState.Rolling && rb.velocity.sqrMagnitude <= 0.01f && oldSpeed > rb.velocity.sqrMagnitude)
        {
            game.SetPenaltyText("Came to a halt without hitting anything. 1 shot penalty.");
            game.AddPenalty(1);
            // Resetting here means the halt penalty is charged at most once per shot.
            rollingState = RollingState.HitSomething;
        }
        oldSpeed = rb.velocity.sqrMagnitude;
        ignoreOneFrame = false;
        // Determine the force and angle on the ball
        if (Input.GetMouseButtonDown(0))
        {
            // The drag start is kept across frames; the shot is measured from here to the current
            // mouse position.
            firstClick = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        //	Once you press down on the mouse, draw the player line at the clicking point, and plan your shot accordingly, only for the length of time you will be holding the mouse down ! 
        if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
        {
            // Aiming and shooting are ignored while the ball still moves, so a shot cannot be
            // added to a moving ball.
            if (rb.velocity.sqrMagnitude > 0.01) return; // Disable pulling the cue back if the ball is rolling
            Vector3 vCurrent = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            vCurrent.z = 0;
            Vector3 difference = firstClick - vCurrent;
            // Halving the drag sets both the arrow offset and the force, e.g. a 4-unit drag places
            // the arrow 2 units out.
            difference = difference * 0.5f;
            float shotangle = Mathf.Atan2(difference.y, difference.x);
            shotangle = shotangle * Mathf.Rad2Deg;
            // Only shot in the direction facing away from the black ball, not towards it
            float zeroPoint = Mathf.Atan2(transform.position.y, transform.position.x);
            zeroPoint = zeroPoint * Mathf.Rad2Deg;
            // Angle of the shot relative to the direction from the table centre to the ball; it is
            // folded into 0..360 below.
            float angleOffset = shotangle - zeroPoint;
            while (angleOffset < 0) angleOffset += 360;
            while (angleOffset > 360) angleOffset -= 360;
            // Offsets strictly between 0 and 180 hide the aim and cannot fire, so only half the
            // directions can be shot.
            if (angleOffset > 0 && angleOffset < 180)
            {
                arrow.GetComponent<Renderer>().enabled = false;
                lr.enabled = false;
            }
            else
            {
                arrow.transform.position = transform.position + difference;
                // Subtracting 90 turns the arrow, which points along its own up axis, to face the
                // shot direction.
                arrow.transform.eulerAngles = new Vector3(0f, 0f, shotangle - 90f);
                arrow.GetComponent<Renderer>().enabled = true;
                lr.enabled = true;
                lr.SetPosition(0, transform.position);
                lr.SetPosition(1, arrow.transform.position);
                lr.alignment = LineAlignment.View;
                if (Input.GetMouseButtonUp(0))
                {
                    // When you release, shoot in the direction and strength calculated above
                    Vector2 forcevect = new Vector2(difference.x, difference.y);
                    forcevect *= force;
                    rb.AddForce(forcevect);
                    rollingState = RollingState.Rolling;
                    // The shot is counted even if it later draws a penalty.
                    game.ShotShotted();
                    ignoreOneFrame = true;
                    game.SetPenaltyText("");
                }
            }
        }
        else
        {
            // Hide the cue
            arrow.GetComponent<Renderer>().enabled = false;
            lr.enabled = false;
        }
    }
    
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Only the first ball touched after a shot is judged; later contacts are ignored.
        if (rollingState != RollingState.Rolling) return;
        GameObject ball = collision.collider.gameObject;
        BallColour ballColour = ball.GetComponent<BallColour>();
        if (!ballColour) return;
        rollingState = RollingState.HitSomething;
        if (ballColour.colour == BallColour.Colour.Yellow)
        {
            game.SetPenaltyText("Hit a yellow ball first. 1 shot penalty.");
            game.AddPenalty(1);
        }
        else if (ballColour.colour == BallColour.Colour.Black)
        {
            // Check if any red balls remain
            BallColour[] ballColours = FindObjectsOfType<BallColour>();
            bool redBallsRemain = false;
            foreach (BallColour ball2 in ballColours)
            {
                if (ball2.colour == BallColour.Colour.Red)
                {
                    redBallsRemain = true;
                    break;
                }
            }
            // Once no reds are left, the black is the legal target.
            if (!redBallsRemain) return; // Hitting the black first is fine in this case
            game.SetPenaltyText("Hit the black first before potting all the red balls. 1 shot penalty.");
            game.AddPenalty(1);
        }
    }

    /* Draws a line between the two points. */
    private void DrawLine(Vector3 start, Vector3 end)
    {
        GameObject myLine = new GameObject();
        myLine.transform.position = start;
        myLine.AddComponent<LineRenderer>();
    }

    /// <summary>
    /// Charges the cue-ball foul, hides the ball and moves it back to its start spot; PutBack shows
    /// it again later.
    /// </summary>
    public void Removed()
    {
        game.Potted(BallColour.Colour.White);
        rollingState = RollingState.HitSomething;
        GetComponent<MeshRenderer>().enabled = false;
        // The position is set both here and after the delay, so the ball is kept at (0, 2.5) until
        // it reappears.
        transform.position = new Vector3(0, 2.5f, 0);
        rb.velocity = Vector3.zero;
        StartCoroutine("PutBack");
    }

    IEnumerator PutBack()
    {
        yield return new WaitForSeconds(0.75f);
        GetComponent<MeshRenderer>().enabled = true;
        transform.position = new Vector3(0, 2.5f, 0);
        rb.velocity = Vector3.zero;
    }
}

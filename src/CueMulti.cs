/*
 * Drives the cue ball in the two-player game. Holding the left mouse button aims a shot opposite
 * the drag, and releasing it pushes the ball. Speed checks each frame report fouls and the end of
 * each shot to the GameStateMulti found at start. Two flags run side by side: rollingState tracks
 * whether the ball has touched another ball since the shot, and movingState tracks whether the
 * shot has come to rest, which hands control to the game state's BallHalted turn logic. The
 * contact rules depend on which colour the game state says belongs to the active player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CueMulti : MonoBehaviour
{
    static float TAU = 2f * Mathf.PI;
    /// <summary>
    /// Rolling means a shot is in progress and has not yet touched a ball; HitSomething covers
    /// everything else, including the idle time between shots.
    /// </summary>
    public enum RollingState
    {
        Rolling,
        HitSomething
    };
    public enum MovingState
    {
        Moving,
        Halted
    };
    public GameObject arrow;
    public Vector3 firstClick;
    public float force;
    private RollingState rollingState;
    private MovingState movingState;
    private Rigidbody2D rb;
    private LineRenderer lr;
    private GameStateMulti game;
    private bool ignoreOneFrame;
    private float oldSpeed;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        lr = GetComponent<LineRenderer>();
        game = FindObjectOfType<GameStateMulti>();
        rollingState = RollingState.HitSomething;
        movingState = MovingState.Halted;
        ignoreOneFrame = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (game.gameOver) return;
        // A stop is detected when squared speed falls to 0.01 or less while still dropping from
        // the last frame, so a ball already at rest does not trigger it again; still being Rolling
        // at that point means no ball was touched.
        if (rollingState == RollingState.Rolling && rb.velocity.sqrMagnitude <= 0.01f && oldSpeed > rb.velocity.sqrMagnitude)
        {
            game.SetPenaltyText("Came to a halt without hitting anything. 2 shots.");
            game.AddPenalty();
            rollingState = RollingState.HitSomething;
        }
        // Uses the same stop test but runs for every shot, so BallHalted is called once per shot.
        // Running it after the foul check matters: the penalty has already set futureTwoShots, so
        // in the same frame BallHalted passes the turn and grants the opponent two shots.
        if (movingState == MovingState.Moving && rb.velocity.sqrMagnitude <= 0.01f && oldSpeed > rb.velocity.sqrMagnitude)
        {
            movingState = MovingState.Halted;
            game.BallHalted();
        }
        // Stored for the next frame's "still slowing down" comparison.
        oldSpeed = rb.velocity.sqrMagnitude;
        ignoreOneFrame = false;
        // Determine the force and angle on the ball
        if (Input.GetMouseButtonDown(0))
        {
            firstClick = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        //	Once you press down on the mouse, draw the player line at the clicking point, and plan your shot accordingly, only for the length of time you will be holding the mouse down ! 
        if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
        {
            // Returns from Update entirely, so no aiming or shooting happens until the ball is
            // nearly still.
            if (rb.velocity.sqrMagnitude > 0.01) return; // Disable pulling the cue back if the ball is rolling
            Vector3 vCurrent = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            vCurrent.z = 0;
            // The shot points from the current pointer back toward the first click, and halving it
            // sets both the arrow offset and the force size. For example, a click at (0,0) dragged
            // to (2,0) gives (-1,0), which aims left.
            Vector3 difference = firstClick - vCurrent;
            difference = difference * 0.5f;
            float shotangle = Mathf.Atan2(difference.y, difference.x);
            shotangle = shotangle * Mathf.Rad2Deg;
            // Only shot in the direction facing away from the black ball, not towards it
            float zeroPoint = Mathf.Atan2(transform.position.y, transform.position.x);
            zeroPoint = zeroPoint * Mathf.Rad2Deg;
            // zeroPoint is the direction from the origin to the ball, and the offset is wrapped
            // into 0 to 360. For a ball at (1,0), zeroPoint is 0: an aim of 90 degrees falls
            // strictly between 0 and 180 and is blocked, while 0 or 270 degrees is allowed.
            float angleOffset = shotangle - zeroPoint;
            while (angleOffset < 0) angleOffset += 360;
            while (angleOffset > 360) angleOffset -= 360;
            if (angleOffset > 0 && angleOffset < 180)
            {
                arrow.GetComponent<Renderer>().enabled = false;
                lr.enabled = false;
            }
            else
            {
                arrow.transform.position = transform.position + difference;
                arrow.transform.eulerAngles = new Vector3(0f, 0f, shotangle - 90f);
                arrow.GetComponent<Renderer>().enabled = true;
                lr.enabled = true;
                lr.SetPosition(0, transform.position);
                lr.SetPosition(1, arrow.transform.position);
                lr.alignment = LineAlignment.View;
                // On release the force is proportional to the drag, so a difference of (-1,0) with
                // force 100 adds (-100,0). Both state flags restart here for the new shot.
                if (Input.GetMouseButtonUp(0))
                {
                    // When you release, shoot in the direction and strength calculated above
                    Vector2 forcevect = new Vector2(difference.x, difference.y);
                    forcevect *= force;
                    rb.AddForce(forcevect);
                    rollingState = RollingState.Rolling;
                    movingState = MovingState.Moving;
                    game.ShotShotted();
                    ignoreOneFrame = true;
                    // Clearing the text only here keeps a foul message on screen until the next
                    // shot.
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
        // Only the first ball touched after a shot is judged, because the state flips to
        // HitSomething before any rule check; contacts with objects that have no BallColour are
        // ignored.
        if (rollingState != RollingState.Rolling) return;
        GameObject ball = collision.collider.gameObject;
        BallColour ballColour = ball.GetComponent<BallColour>();
        if (!ballColour) return;
        rollingState = RollingState.HitSomething;
        // The unfriendly colour is red while player 2 is active and yellow otherwise, and the
        // message names it to match.
        if (ballColour.colour == game.GetUnfriendlyColour())
        {
            game.SetPenaltyText("Hit a "+(ballColour.colour == BallColour.Colour.Yellow ? "yellow" : "red") +" ball first. 2 shots.");
            game.AddPenalty();
        }
        else if (ballColour.colour == BallColour.Colour.Black)
        {
            // Check if any friendly balls remain
            BallColour[] ballColours = FindObjectsOfType<BallColour>();
            // Hitting the black first is a foul only while a ball of the active player's colour is
            // still in the scene.
            bool friendlyBallsRemain = false;
            foreach (BallColour ball2 in ballColours)
            {
                if (ball2.colour == game.GetFriendlyColour())
                {
                    friendlyBallsRemain = true;
                    break;
                }
            }
            if (!friendlyBallsRemain) return; // Hitting the black first is fine in this case
            game.SetPenaltyText("Hit the black first. 2 shots.");
            game.AddPenalty();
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
    /// Reports the cue ball as potted, then hides it and parks it at (0, 2.5) with no velocity.
    /// movingState is left as Moving, so after the velocity is zeroed the next frame's stop test
    /// fires BallHalted. Setting HitSomething stops that halt from also counting as a no-contact
    /// foul.
    /// </summary>
    public void Removed()
    {
        game.Potted(BallColour.Colour.White);
        rollingState = RollingState.HitSomething;
        GetComponent<MeshRenderer>().enabled = false;
        transform.position = new Vector3(0, 2.5f, 0);
        rb.velocity = Vector3.zero;
        StartCoroutine("PutBack");
    }

    IEnumerator PutBack()
    {
        yield return new WaitForSeconds(0.75f);
        GetComponent<MeshRenderer>().enabled = true;
        // Position and velocity are set again after the 0.75 second wait, undoing anything that
        // moved the ball while it was hidden.
        transform.position = new Vector3(0, 2.5f, 0);
        rb.velocity = Vector3.zero;
    }
}

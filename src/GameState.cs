/*
 * Keeps score for the single-player game, where every red is to be potted before the black. The
 * cue reports each shot and foul, and balls report themselves when potted. The score is shots plus
 * penalties, rewritten to UI text on every change. Potting the black ends the game, and it counts
 * as a win only when no red is left. Escape loads the menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameState : MonoBehaviour
{
    /// <summary>
    /// Both counters are reset to zero in Start, whatever the Inspector holds.
    /// </summary>
    public int shots;
    public int penalties;
    public bool win;
    public bool gameOver;
    public GameObject scoreCount;
    public GameObject shotsCount;
    public GameObject penaltiesCount;
    public GameObject gameOverLabel;
    public GameObject penaltyDescriptionLabel;
    public GameObject redScoreX;
    Text shotsText;
    Text penaltiesText;
    Text scoreText;
    Text gameOverText;
    Text penaltyDescriptionText;
    Text redScoreXText;

    // Start is called before the first frame update
    void Start()
    {
        shots = 0;
        penalties = 0;
        scoreText = scoreCount.GetComponent<Text>();
        shotsText = shotsCount.GetComponent<Text>();
        penaltiesText = penaltiesCount.GetComponent<Text>();
        gameOverText = gameOverLabel.GetComponent<Text>();
        redScoreXText = redScoreX.GetComponent<Text>();
        gameOverText.text = "";
        penaltyDescriptionText = penaltyDescriptionLabel.GetComponent<Text>();
        penaltyDescriptionText.text = "";
        redScoreXText.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("menu");
        }
    }

    public void Potted(BallColour.Colour colour)
    {
        // Potting a yellow costs one shot per red still in the scene, and a new yellow appears
        // 0.75 seconds later. With three reds left, the penalty is 3.
        if (colour == BallColour.Colour.Yellow)
        {
            // Count all red balls
            int nReds = 0;
            BallColour[] ballColours = FindObjectsOfType<BallColour>();
            foreach (BallColour ball in ballColours)
            {
                if (ball.colour == BallColour.Colour.Red)
                {
                    ++nReds;
                }
            }
            SetPenaltyText("Potted a yellow. " + nReds + " red balls in play. " + nReds + " shot penalty.");
            AddPenalty(nReds);
            StartCoroutine("NewYellowBall");
        }
        if (colour == BallColour.Colour.White)
        {
            SetPenaltyText("Potted the cue ball. 2 shot penalty.");
            AddPenalty(2);
        } else if (colour == BallColour.Colour.Black)
        {
            // Count reds
            bool redsStanding = false;
            BallColour[] ballColours = FindObjectsOfType<BallColour>();
            foreach (BallColour ball in ballColours)
            {
                if (ball.colour == BallColour.Colour.Red)
                {
                    redsStanding = true;
                    break;
                }
            }
            // win is true only when no red remains. GameOver sets gameOver in either case, which
            // stops Cue from handling any further input.
            win = !redsStanding;
            if (!win) SetPenaltyText("Potted the black without potting all the reds first. You lose!");
            // Game over
            GameOver();
        }
        Redraw();
    }

    IEnumerator NewYellowBall()
    {
        yield return new WaitForSeconds(0.75f);
        // Rotates a point on the x axis to get a random angle at a radius between 1.5 and 3.5 from
        // the origin; theta 90 with r 2 gives (0, 2). The prefab is loaded by name from a
        // Resources folder.
        float theta = Random.Range(0f, 360f);
        float r = Random.Range(1.5f, 3.5f);
        Quaternion rotation = Quaternion.Euler(0, 0, theta);
        Vector3 position = Vector3.right * r;
        position = rotation * position;
        Instantiate(Resources.Load("YellowBall"), position, Quaternion.identity);
    }

    private void GameOver()
    {
        gameOver = true;
        // The red X is shown only on a loss.
        redScoreXText.enabled = !win;
        gameOverText.text = win ? "YOU\nWIN!" : "GAME\nOVER";
    }

    private void Redraw()
    {
        shotsText.text = shots.ToString();
        penaltiesText.text = penalties.ToString();
        // Seven shots with three penalties shows a score of 10.
        scoreText.text = (shots + penalties).ToString();
    }

    public void ShotShotted()
    {
        ++shots;
        Redraw();
    }

    public void AddPenalty(int p)
    {
        penalties += p;
        Redraw();
    }

    public void SetPenaltyText(string text)
    {
        penaltyDescriptionText.text = text;
    }
}

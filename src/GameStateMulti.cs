/*
 * Runs turn order for the two-player game, where player 1 owns red and player 2 owns yellow
 * according to GetFriendlyColour. The cue reports potted balls, fouls, and the moment each shot
 * comes to rest. Fouls and pots only set flags; BallHalted applies them when the shot ends,
 * switching the active player unless an extra shot is owed and starting any queued two-shot bonus.
 * Redraw shows the active player and the bonus on the chevron and label UI, and potting the black
 * ends the game with a named winner.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameStateMulti : MonoBehaviour
{
    public bool player2Active;
    /// <summary>
    /// twoShots means the current player may shoot again before the turn passes. futureTwoShots,
    /// which a foul sets, queues that bonus for whoever plays after the current shot halts.
    /// </summary>
    public bool twoShots;
    public bool futureTwoShots;
    public bool player2WasActiveWhenWon;
    public bool gameOver;
    public GameObject gameOverLabel;
    public GameObject penaltyDescriptionLabel;
    public GameObject player1Chevron;
    public GameObject player2Chevron;
    public GameObject player1TwoShots;
    public GameObject player2TwoShots;
    Text gameOverText;
    Text penaltyDescriptionText;
    Image player1ChevronImage;
    Image player2ChevronImage;
    Text player1TwoShotsText;
    Text player2TwoShotsText;

    // Start is called before the first frame update
    void Start()
    {
        player2Active = false;
        twoShots = false;
        futureTwoShots = false;
        gameOverText = gameOverLabel.GetComponent<Text>();
        gameOverText.text = "";
        penaltyDescriptionText = penaltyDescriptionLabel.GetComponent<Text>();
        penaltyDescriptionText.text = "";
        player1ChevronImage = player1Chevron.GetComponent<Image>();
        player2ChevronImage = player2Chevron.GetComponent<Image>();
        player1TwoShotsText = player1TwoShots.GetComponent<Text>();
        player2TwoShotsText = player2TwoShots.GetComponent<Text>();
        Redraw();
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
        Debug.Log("Ball potted");
        // The colour checks depend on player2Active at the moment of the pot, so they are always
        // judged against the player who is taking the current shot.
        if (colour == GetUnfriendlyColour())
        {
            SetPenaltyText("Potted the opponent's ball. 2 shots.");
            AddPenalty();
        }
        else if (colour == GetFriendlyColour())
        {
            // Potting your own colour earns an extra shot, unless a foul in the same shot passes the turn.
            if (!futureTwoShots) twoShots = true;
        }
        else if (colour == BallColour.Colour.White)
        {
            SetPenaltyText("Potted the cue ball. 2 shots.");
            AddPenalty();
        } else if (colour == BallColour.Colour.Black)
        {
            Debug.Log("Black ball potted");
            // Count friendlies
            bool friendliesStanding = false;
            BallColour[] ballColours = FindObjectsOfType<BallColour>();
            foreach (BallColour ball in ballColours)
            {
                if (ball.colour == GetFriendlyColour())
                {
                    friendliesStanding = true;
                    break;
                }
            }
            if (friendliesStanding)
            {
                // Potting the black too early gives the win to the player who is not active;
                // otherwise the active player wins.
                player2WasActiveWhenWon = !player2Active;
                SetPenaltyText("Potted the black without potting all your own balls first. You lose!");
            } else
            {
                player2WasActiveWhenWon = player2Active;
            }
            GameOver();
        }
        Redraw();
    }

    private void GameOver()
    {
        gameOver = true;
        gameOverText.text = (player2WasActiveWhenWon ? "PLAYER\n2" : "PLAYER\n1") + "\nWINS!";
        Redraw();
    }

    private void Redraw()
    {
        player1ChevronImage.enabled = !player2Active && !gameOver;
        player2ChevronImage.enabled = player2Active && !gameOver;
        // The bonus label appears only on the active player's side.
        player1TwoShotsText.enabled = twoShots && !player2Active && !gameOver;
        player2TwoShotsText.enabled = twoShots && player2Active && !gameOver;
    }

    public void BallHalted()
    {
        Debug.Log("Ball halted");
        // Tracing a foul: AddPenalty has cleared twoShots and set futureTwoShots, so here the turn
        // passes, and then the queued flag becomes twoShots for the new player, who gets two
        // visits.
        if (twoShots)
        {
            twoShots = false;
        } else
        {
            player2Active = !player2Active;
        }
        if (futureTwoShots)
        {
            futureTwoShots = false;
            twoShots = true;
        }
        Redraw();
    }

    public void ShotShotted()
    {
        Debug.Log("Shot shotted");
        Redraw();
    }

    public void AddPenalty()
    {
        Debug.Log("Penalty");
        // Clears any extra shot already earned, so a foul always passes the turn at the next halt.
        twoShots = false;
        futureTwoShots = true;
    }

    public void SetPenaltyText(string text)
    {
        penaltyDescriptionText.text = text;
    }

    public BallColour.Colour GetUnfriendlyColour()
    {
        // The active player's opponent owns this colour: red while player 2 is active, yellow
        // otherwise.
        return player2Active ? BallColour.Colour.Red : BallColour.Colour.Yellow;
    }
    public BallColour.Colour GetFriendlyColour()
    {
        return player2Active ? BallColour.Colour.Yellow : BallColour.Colour.Red;
    }
}

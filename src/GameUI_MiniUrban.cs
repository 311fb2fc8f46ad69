/*
 * Draws the in-game HUD and the end-of-run and end-of-game popups for GamePlay_MiniUrban. Update
 * polls its Hub getters and writes the current score into the shared run-score list. GamePlay
 * calls DrawRunEndedPopUp or DrawGameEndPopUp, which only set flags; OnGUI draws from those flags,
 * and the popup buttons broadcast MessagePackets on the "GamePlay" channel back to it. When a
 * competition game ends under a CS2N session, Update asks the service once for the stored high
 * score. The end-game window then offers to submit the best run if it is at least that high.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_MiniUrban : MonoBehaviour
{
    public bool DebugWindow = true;

    public GUISkin compSkin;
    public Rect debugWindowRect;

    private GUIStyle debugBackgroundStyle;
    private GUIStyle debugTextStyle;

    private GamePlay_MiniUrban _GP;

    private float _currentTime;

    private int _currentScore;
    private int _bestScore;

    private int _currentRun;

    private bool runJustEnded = false;
    private bool gameJustEnded = false;

    public Rect scoreCloseButtonRect;
    private Rect scoreWindowRect;
    private GUIStyle scoreWinBGStyle;
    private GUIStyle scoreWinTextStyle;
    private GUIStyle scoreWinTextActiveStyle;
    private GUIStyle scoreWinExitStyle;
    private GUIStyle scoreWinButtonStyle;

    private GUIStyle trueTextSyleZero;
    private GUIStyle trueTextSyleOne;
    private GUIStyle trueTextSyleTwo;

    public Rect clockScoreRect;
    public GUIStyle clockText;
    public GUIStyle runText;

    private List<int> runScores = new List<int>();

    private string submitMessage = string.Empty;
    private bool showEndButtons = false;
    private bool showSubmitLink = false;

    //CS2
    public bool isComp = false;
    /// <summary>
    /// Competition key sent with every CS2N score lookup and submission.
    /// </summary>
    private string cs2nCompetitionID = "mini-urban-challenge";
    private int submitScore;
    private bool gameEnded;

    void Awake()
    {
        debugBackgroundStyle = compSkin.GetStyle("Box");
        debugTextStyle       = compSkin.GetStyle("Label");
        // At this point this is the same list object as VirtualWorldGlobalVars.scores, so the
        // per-frame write in Update also reaches the global scores.
        runScores            = VirtualWorldGlobalVars.scores;

        scoreWinBGStyle      = compSkin.GetStyle("ScoreWindow");
        scoreWinTextStyle    = compSkin.GetStyle("ScoreWindowText");
        scoreWinTextActiveStyle = compSkin.GetStyle("RunTextActive");
        scoreWinExitStyle    = compSkin.GetStyle("ScoreWindowExit");
        scoreWinButtonStyle  = compSkin.GetStyle("ScoreWindowButton");
        clockText            = compSkin.GetStyle("ClockText");
        runText              = compSkin.GetStyle("RunText");

        float scoreWindowWidth  = scoreWinBGStyle.fixedWidth;
        float scoreWindowHeight = scoreWinBGStyle.fixedHeight;

        // Centres the popup using the fixed size from the ScoreWindow style, e.g. a 400x300 window
        // on a 1280x720 screen gives a rect at (440, 210).
        scoreWindowRect = new Rect(((Screen.width - scoreWindowWidth) / 2), ((Screen.height - scoreWindowHeight) / 2), 
                                   scoreWindowWidth, scoreWindowHeight);

        try
        {
            // Expects a sibling named "GamePlay"; Start and Update use _GP directly, so that
            // sibling must exist.
            _GP                  = transform.parent.FindChild("GamePlay").GetComponent<GamePlay_MiniUrban>();
        }
        catch (UnityException exception)
        {
            Debug.Log(exception.Message);
        }

    }

    void Start()
    {
        _currentRun = _GP.HubCurrentRunNumber();

        // Exactly one of the three run rows gets the active style, the row for the run in
        // progress; the other rows use runText.
        if (_currentRun == 0)
        {
            trueTextSyleZero = scoreWinTextActiveStyle;
        }
        else
        {
            trueTextSyleZero = runText;
        }

        if (_currentRun == 1)
        {
            trueTextSyleOne = scoreWinTextActiveStyle;
        }
        else
        {
            trueTextSyleOne = runText;
        }

        if (_currentRun == 2)
        {
            trueTextSyleTwo = scoreWinTextActiveStyle;
        }
        else
        {
            trueTextSyleTwo = runText;
        }

        // Every mode except practice counts as a competition for score submission.
        if(_GP.type != GamePlay_MiniUrban.GameMode.prac) isComp = true;
    }

	void Update()
    {
        _currentScore = _GP.HubUserCurrentScore();
        // Keeps the current run's slot live, which lets HubUserBestScore include the run in
        // progress.
        runScores[_currentRun] = _currentScore;
        _currentTime  = _GP.HubTimeRemaining();
        _bestScore    = _GP.HubUserBestScore();

        // Handled once: the flag is cleared at the end of this block, and gameEnded takes over for
        // drawing.
        if (gameJustEnded)
        {
            if (Session.current is CS2N && isComp)
            {
                // The end buttons stay hidden until the lookup answers through one of the two
                // callbacks.
                this.submitMessage = "Please wait...";
                this.showEndButtons = false;

                ((CS2N)Session.current).GetCompetitionScore(
                    this.cs2nCompetitionID,
                    (highScore) =>
                    {
                        this.showEndButtons = true;

                        // If there is no stored high score, or the best run is not below it, the
                        // submit button is unlocked. The 0.0001 margin lets an equal score count,
                        // e.g. 40 against a stored 40.
                        if (!highScore.HasValue || this.submitScore > highScore.Value - 0.0001)
                        {
                            this.showSubmitLink = true;
                            this.submitMessage = "SUBMIT SCORE";
                        }
                        else
                        {
                            this.submitMessage = "High score is " + Mathf.FloorToInt(highScore.Value);
                        }
                    },
                    (error) =>
                    {
                        Debug.Log("error");
                        this.showEndButtons = true;
                        if(isComp) this.submitMessage = "Competitions " + error;
                        else       this.submitMessage = string.Empty;
                    });
            }
            else
            {
                // Without a CS2N session the buttons appear at once, and competition players are
                // asked to log in.
                if(isComp) this.submitMessage = "Login to submit.";
                else       this.submitMessage = string.Empty;
                this.showEndButtons = true;
            }

            this.gameJustEnded = false;
            gameEnded = true;
        }

        // submitScore follows the best score every frame; it is the value the callbacks compare
        // and the value SUBMIT SCORE sends.
        this.submitScore = _bestScore;
	}

    void OnGUI()
    {
        if (DebugWindow) drawDebugWindow();

        if (runJustEnded) drawEndRunPopUp();

        // Once the game has ended, the run popup is cleared so only the end-game window shows.
        if(gameEnded) 
        {
            runJustEnded = false;
            drawEndGameWindow();
        }

        // The clock and run scores are drawn every frame, beneath any popup.
        drawScoreWindow();
    }

    void drawScoreWindow()
    {
        // Two frame times are added before flooring, e.g. 59.98 s at 60 fps becomes about 60.01
        // and shows 1:00 rather than 0:59.
        float time      = _currentTime + 2 * Time.deltaTime;
        int currentMins = Mathf.FloorToInt(time / 60);
        int currentSecs = Mathf.FloorToInt(time % 60);

        // Practice's clock value is -1, so the display is forced to 0:00, chosen by level name.
        if (LevelInfo.current.name == "PRACTICE")
        {
            currentMins = 0;
            currentSecs = 0;
        }

        GUILayout.BeginArea(clockScoreRect);
        GUILayout.BeginVertical();
        GUILayout.Label(string.Format("{0}:{1:D2}", currentMins, currentSecs), clockText);
        GUILayout.Space(2);
        GUILayout.Label(runScores[0].ToString(), trueTextSyleZero);
        GUILayout.Space(1);
        // Rows for runs not yet reached show "--"; the row for run 0 always shows its score.
        GUILayout.Label((_currentRun >= 1) ? runScores[1].ToString() : "--", trueTextSyleOne);
        GUILayout.Space(2);
        GUILayout.Label((_currentRun >= 2) ? runScores[2].ToString() : "--", trueTextSyleTwo);
        GUILayout.EndVertical();
        GUILayout.EndArea();
    }

    void drawDebugWindow()
    {

        GUILayout.BeginArea(debugWindowRect, GUIContent.none, debugBackgroundStyle);
        GUILayout.BeginVertical();

        GUILayout.Label("DEBUG WINDOW", debugTextStyle);
        GUILayout.Space(5);
        GUILayout.Label("Current Time " + _currentTime.ToString(), debugTextStyle);
        GUILayout.Space(5);
        GUILayout.Label("Current Run " + _currentRun.ToString(), debugTextStyle);
        GUILayout.Space(5);
        GUILayout.Label("Current Score " + _currentScore.ToString(), debugTextStyle);
        GUILayout.Space(5);
        GUILayout.Label("Best Score " + _bestScore.ToString(), debugTextStyle);
        GUILayout.Space(5);

        GUILayout.EndVertical();

        GUILayout.EndArea();
    }

    public void DrawRunEndedPopUp()
    {
        Debug.Log("--------------Run End Pop UP---------------");

        runJustEnded = true;
    }

    public void DrawGameEndPopUp()
    {
        gameJustEnded = true;
    }

    void drawEndRunPopUp()
    {
        GUILayout.BeginArea(scoreWindowRect, string.Empty, scoreWinBGStyle);
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.BeginVertical();
        GUILayout.FlexibleSpace();
        GUILayout.Label("CURRENT RUN SCORE: " + _currentScore, scoreWinTextStyle);
        GUILayout.Label("BEST RUN SCORE: " + _bestScore, scoreWinTextStyle);
        GUILayout.EndVertical();
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.BeginVertical();
        GUILayout.Space(20);
        if(GUILayout.Button("START A NEW RUN", scoreWinButtonStyle))
        {
            // GamePlay answers by saving this run's score and restarting the challenge.
            Messenger.Instance.BroadCastMessageX("GamePlay", new MessagePacket(MessengerEventType.ResetNewRun, null));
        }
        if (GUILayout.Button("END GAME", scoreWinButtonStyle))
        {
            // Sets the flag here as well as telling GamePlay, because GameOver only marks the game
            // ended and does not call back into this class.
            DrawGameEndPopUp();
            Messenger.Instance.BroadCastMessageX("GamePlay", new MessagePacket(MessengerEventType.GameEnd, null));
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndVertical();
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.BeginArea(scoreCloseButtonRect);
        if (GUILayout.Button(GUIContent.none, scoreWinExitStyle))
        {
            // Only hides the popup; the run stays ended, and further points are ignored.
            runJustEnded = false;
        }
        GUILayout.EndArea();
        GUILayout.EndArea();
    }

    void drawEndGameWindow()
    {
        GUILayout.BeginArea(scoreWindowRect, string.Empty, scoreWinBGStyle);
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.BeginVertical();
        GUILayout.FlexibleSpace();
        // Practice games show no best score and no submit controls, only the new-game and menu
        // buttons.
        if (isComp)
        {
            GUILayout.Label("BEST RUN SCORE: " + _bestScore, scoreWinTextStyle);
        }
        GUILayout.EndVertical();
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.BeginVertical();
        GUILayout.Space(20);

        if (isComp)
        {
            if (this.showSubmitLink && isComp)
            {
                GUILayout.BeginHorizontal();
                // Clicking hides this button and the end buttons until the service answers. If the
                // sent score is at least the returned high score (within 0.0001), the submission
                // page opens; otherwise the higher stored score is shown.
                if(GUILayout.Button("SUBMIT SCORE", scoreWinButtonStyle))
                {
                    this.showSubmitLink = false;
                    this.submitMessage = "Submitting score...";
                    this.showEndButtons = false;

                    ((CS2N)Session.current).SendCompetitionScore(
                        this.cs2nCompetitionID,
                        submitScore,
                        (highScore) =>
                        {
                            this.showEndButtons = true;

                            if(submitScore >= highScore - 0.0001)
                            {
                                this.submitMessage = string.Empty;
                                ((CS2N)Session.current).OpenCompetitionSubmissionPage(this.cs2nCompetitionID);
                            }
                            else this.submitMessage = "High score is " + Mathf.FloorToInt(highScore);
                        },
                        (error) =>
                        {
                            this.showEndButtons = true;
                            this.submitMessage = error;
                        });
                }
                GUILayout.EndHorizontal();
            }
            else
            {
                if (!isComp) submitMessage = string.Empty;
                // Shows whatever Update or the callbacks left here: a wait notice, a login prompt,
                // an error, or the stored high score.
                GUILayout.Label(this.submitMessage, scoreWinTextStyle);
            }
        }

        GUILayout.Space(10);
        // Both end buttons stay hidden while a CS2N request is pending.
        if (this.showEndButtons && GUILayout.Button("START A NEW GAME", scoreWinButtonStyle))
        {
            Messenger.Instance.BroadCastMessageX("GamePlay", new MessagePacket(MessengerEventType.StartNewGame, null));
        }
        if (this.showEndButtons && GUILayout.Button("RETURN TO MENU", scoreWinButtonStyle))
        {
            // Global run state is reset after the ChallengeManager is asked to leave, so a later
            // game starts from run 0 with zeroed scores.
            _GP.ExitToMenu();
            VirtualWorldGlobalVars.scores = new List<int> { 0, 0, 0 };
            VirtualWorldGlobalVars.runIndex = 0;
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndVertical();
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.BeginArea(scoreCloseButtonRect);
        if (GUILayout.Button(GUIContent.none, scoreWinExitStyle))
        {
            // Closing clears both flags, so the window stays closed while the game remains ended
            // in GamePlay.
            gameJustEnded = false;
            gameEnded = false;
        }
        GUILayout.EndArea();
        GUILayout.EndArea();
    }
}

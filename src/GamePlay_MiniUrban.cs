/*
 * Runs the score and clock for one run in one of three modes, carrying state between runs through
 * VirtualWorldGlobalVars. Awake reads the run index, saved scores and remaining time, then picks
 * the mode and decides which parking lots stay active. Score events arrive as MessagePackets on
 * the "GamePlay" Messenger channel. GameUI_MiniUrban reads the Hub getters every frame and is told
 * when to show the end-of-run or end-of-game popup. Starting another run saves the score, advances
 * runIndex and keeps the remaining time before the ChallengeManager restarts the challenge.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
 
public class GamePlay_MiniUrban : MonoBehaviour
{
    public bool setCustomTime;
    public bool setCustomGame;
	public bool setCustomParking;
    /// <summary>
    /// Holds one flag per child of "Parking Lots", in sibling order, and is used only when
    /// setCustomParking is on; a false entry hides that lot.
    /// </summary>
    public List<bool> customParkingList = new List<bool>{true, true, true, false, false, false};
    public float customGameDuration = 1800;
    public GameObject allTriggers;
    public GameObject themedAssets;

    public GameMode type;
    public enum GameMode
    {
        prac,
        comp,
        city
    }

    private ChallengeManager _CM;
    private GameUI_MiniUrban _UI;
    private float currentTime;
    private float fullDuration = 30 * 60;

    private int currentScore;
    private int bestScore;

    private int currentRun;
    /// <summary>
    /// Runs are counted from 0, so ending run 2 ends the game, giving three runs that match the
    /// three score slots.
    /// </summary>
    private int maxRun = 2;
    private List<int> runScores = new List<int>();

    private bool isLimitedRunNumber;
    private bool runHasEnded;
    private bool gameHasEnded;

    private List<GameObject> parkingLots = new List<GameObject>();
    private bool setParkingLots;

    void Awake()
    {
        Messenger.Instance.Subscribe("GamePlay", OnMessageRecived);
        try
        {
            // Only a UnityException is caught and logged. The loop collects the lots by their
            // order under "Parking Lots", and that order is the index used for them below.
            _UI = transform.parent.FindChild("GameUI").GetComponent<GameUI_MiniUrban>();
            _CM = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
            
            foreach (Transform parkingLot in allTriggers.transform.FindChild("Parking Lots").transform)
            {
                parkingLots.Add(parkingLot.gameObject);
            }
        }
        catch (UnityException exception)
        {
            Debug.Log(exception.Message);
        }

        // Any unlisted level name falls to practice, and setCustomGame keeps the mode set in the
        // inspector.
        if (LevelInfo.current != null && !setCustomGame)
        {
            switch (LevelInfo.current.name)
            {
                case "PRACTICE":
                default:
                    type = GameMode.prac;
                    break;
                case "COMPETITION":
                    type = GameMode.comp;
                    break;
                case "CITY":
                    type = GameMode.city;
                    themedAssets.SetActive(true);
                    break;
            }
        }

        isLimitedRunNumber = false;
        gameHasEnded       = false;
        runHasEnded        = false;

        setParkingLots     = false;

        currentRun         = VirtualWorldGlobalVars.runIndex;
        // Shares the global score list rather than copying it, so a write through either reference
        // is seen through both.
        runScores          = VirtualWorldGlobalVars.scores;          

        if (currentRun == 0)  // cause first run
        {
            if (setCustomTime) { fullDuration = customGameDuration; }
        }
        else
        {
            // A later run takes the time saved by StatNewRun as its full length, e.g. 1200 s left
            // becomes the new fullDuration.
            fullDuration = VirtualWorldGlobalVars.gameTime;
            bestScore    = VirtualWorldGlobalVars.scores.Max();
        }


        switch (type)
        {
            case GameMode.prac:
            default:
                isLimitedRunNumber = false;
                allTriggers.SetActive(false);
                setParkingLots = false;
                // Practice turns off every trigger and enables the InputController on the
                // ChallengeManager's object.
                _CM.transform.GetComponent<InputController>().enabled = true;
                break;
            case GameMode.comp:
                isLimitedRunNumber = true;
                setParkingLots = true;
                break;
            case GameMode.city:
                isLimitedRunNumber = true;
                setParkingLots = true;
                break;
        }

        if (setParkingLots)
        {
            if (!setCustomParking)
            {
                // Starts with five false slots and sets true the three indices in finalLots. Each
                // collected lot i is then hidden unless its slot is true, so every collected lot
                // needs a slot.
                VirtualWorldGlobalVars.ParkingLots = new List<bool> { false, false, false, false, false };

                VirtualWorldGlobalVars.ParkingLots[VirtualWorldGlobalVars.finalLots[0]] = true;
                VirtualWorldGlobalVars.ParkingLots[VirtualWorldGlobalVars.finalLots[1]] = true;
                VirtualWorldGlobalVars.ParkingLots[VirtualWorldGlobalVars.finalLots[2]] = true;

                for (int i = 0; i < parkingLots.Count; i++)
                {
                    if (!VirtualWorldGlobalVars.ParkingLots[i])
                    {
                        parkingLots[i].SetActive(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < parkingLots.Count; i++)
                {
                    if (!customParkingList[i])
                    {
                        parkingLots[i].SetActive(false);
                    }
                }
            }
        }
        else
        {
            // Practice uses no lots, so every lot is hidden.
            parkingLots.ForEach(x =>
            {
                x.SetActive(false);
                return;
            });
        }
    }

    void Update()
    {
        // Limited modes count down from fullDuration and clamp at 0, e.g. 1800 - 75 = 1725 s,
        // shown as 28:45. After the game ends the clock reads 0, and practice reports -1.
        if (isLimitedRunNumber && !gameHasEnded) { currentTime = Mathf.Max(0f, (fullDuration - Time.timeSinceLevelLoad)); }
        else if (gameHasEnded)                   { currentTime = 0; }
        else { currentTime = -1; }

        // Only a limited game ends when its clock runs out; practice's -1 never does.
        if (isLimitedRunNumber && currentTime <= 0f && !gameHasEnded)
        {
            gameHasEnded = true;
        }
    }

    void PointScored(int value)
    {
        if (runHasEnded) { return; }
        currentScore += value;
        SetHighScore();
    }

    void PointDeduction(int value)
    {
        if (runHasEnded) { return; }
        // Adds the packet's value unchanged, so a deduction lowers the score only if it arrives as
        // a negative number.
        currentScore += value;
        SetHighScore();
    }

    void UserEndedRun()
    {
        // Ending the last run also ends the game, and the end-game popup is shown instead of the
        // run popup.
        if (currentRun == maxRun)
        {
            runHasEnded = true;
            gameHasEnded = true;
        }

        if (!gameHasEnded)
        {
            runHasEnded = true;
            // The best score is the highest value in the shared score list, which the UI updates
            // with the current run's score every frame.
            bestScore = SetHighScore();
            _UI.DrawRunEndedPopUp();
        }
        else
        {
            _UI.DrawGameEndPopUp();
        }
    }

    void StatNewRun()
    {
        // Must run before runIndex is advanced, so the score lands in the slot of the run just
        // finished.
        VirtualWorldGlobalVars.scores[currentRun] = currentScore;
        VirtualWorldGlobalVars.runIndex++;
        VirtualWorldGlobalVars.gameTime = currentTime;
        _CM.RestartChallenge();
    }

    void StartNewGame()
    {
        VirtualWorldGlobalVars.scores          = new List<int> {0, 0, 0};
        VirtualWorldGlobalVars.runIndex        = 0;
        // A new game starts from customGameDuration, not from the default fullDuration.
        VirtualWorldGlobalVars.gameTime        = customGameDuration;
        _CM.RestartChallenge();
    }

    void GameOver()
    {
        Debug.Log("RUN HAS OVER");
        gameHasEnded = true;
        runHasEnded = true;
    }

    int SetHighScore()
    {
        // Only reads the highest stored run score; nothing is written.
        return VirtualWorldGlobalVars.scores.Max();
    }

    void SetUserCurrentScore()
    {
        runScores[currentRun] = currentScore;
    }

    public int HubUserCurrentScore()
    {
        return currentScore;
    }

    public int HubUserBestScore()
    {
        return bestScore = SetHighScore();
    }

    public float HubTimeRemaining()
    {
        return currentTime;
    }

    public int HubCurrentRunNumber()
    {
        return currentRun;
    }

    public void ExitToMenu()
    {
        _CM.ExitToMenu();
    }

    void OnMessageRecived(MessagePacket Packet)
    {
        // Content carries an int for point awards and failed runs; the other event types ignore
        // it.
        if (Packet.Type == MessengerEventType.AwardPoint)
        {
            Debug.Log("POINTS AWARDED");
            PointScored((int)Packet.Content);
        }

        if (Packet.Type == MessengerEventType.UserFailedRun)
        {
            PointDeduction((int)Packet.Content);
        }

        if (Packet.Type == MessengerEventType.UserEndedRun)
        {
            UserEndedRun();
        }

        if (Packet.Type == MessengerEventType.ResetNewRun)
        {
            StatNewRun();
        }

        if (Packet.Type == MessengerEventType.GameEnd)
        {
            GameOver();
        }

        if (Packet.Type == MessengerEventType.StartNewGame)
        {
            StartNewGame();
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the round's stats, challenges and chaser prefabs; on losing it shows the Lose panel and
/// keeps the records that the shop shows.
/// </summary>
public class GameController : MonoBehaviour
{
    static GameController instance;

    public static GameController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameController>();
            }

            return instance;
        }
    }

    public playerController pl;
    public LevelStats levelStats = new LevelStats();
    public List<Challenge> selectedChallenges = new List<Challenge>();

    [Header ("---==CHASERS==---")]
    public GameObject[] chasers;
    public List<GameObject> chasersList = new List<GameObject>();
    public int maxChasers;

    public GameObject coinPrefab;
    public AudioSource soundSouce;
    public AudioClip[] soundClip;
    public int score;

    void Start()
    {
        // The challenge skipped in the menu, or -1 when none was bought.
        levelStats.boughtChallenge = PlayerPrefs.GetInt("skipChallenge", -1);
    }

    public void Lose()
    {
        UIController.Instance.ChangeState(GameState.Lose);

        KeepRecord("MaxChicks", pl.chicks);
        KeepRecord("MaxDistance", (int)levelStats.distance);
        KeepRecord("MaxTime", (int)pl.totalTime);
    }

    void KeepRecord(string key, int value)
    {
        if (value > PlayerPrefs.GetInt(key, 0))
        {
            PlayerPrefs.SetInt(key, value);
        }
    }

    /// <summary>
    /// The Lose panel's buttons: 1 opens the shop in the menu scene, 0 the menu.
    /// </summary>
    public void _LeaveRound(int inShop)
    {
        PlayerPrefs.SetInt("inShop", inShop);
        Application.LoadLevel(0);
    }
}

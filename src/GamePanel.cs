using UnityEngine;

/// <summary>
/// The panels shown in one game state.
/// </summary>
[System.Serializable]
public class GamePanel {
    public string name;
    public GameState state;
    public GameObject[] panels;
}

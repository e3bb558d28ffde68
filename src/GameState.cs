/// <summary>
/// Names the three states of a run: playing, paused and lost.
/// </summary>
public enum GameState {
	Game,
	Pause,
	Lose
	}

/// <summary>
/// What the current round has done so far.
/// </summary>
[System.Serializable]
public class LevelStats {
    public float distance;
    public int buildings;
    public int cars;
    public bool noDamage = true;
    public int boughtChallenge;
    public int damageWithoutDying;
}

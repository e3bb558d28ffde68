/// <summary>
/// A challenge of the menu; a no-damage one needs its time and distance between two hits.
/// </summary>
[System.Serializable]
public class Challenge {
    public string name;
    public int skipPrice;
    public int index;
    public bool noDamage;
    public float neededTime;
    public float neededDistance;
    public bool isCompleted;
}

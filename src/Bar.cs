using UnityEngine.UI;

/// <summary>
/// A row of cells showing an upgrade level.
/// </summary>
[System.Serializable]
public class Bar {
    public Image[] cells;

    public void Initialize() {
        Fill = 0;
    }

    /// <summary>
    /// Shows the first value cells and hides the rest.
    /// </summary>
    public int Fill {
        set {
            for (int i = 0; i < cells.Length; i++) {
                cells [i].enabled = i < value;
            }
        }
    }
}

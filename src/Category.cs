/// <summary>
/// A category from categories.json. A parent category's children in categories are its levels; a
/// level unlocks once the parent's points reach categoryPointsNeeded.
/// </summary>
[System.Serializable]
public class Category {
    public string id;
    public string name;
    public Category[] categories;
    public int categoryPointsNeeded;
    public int mixedPointsForAnswer;
}

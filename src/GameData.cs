/*
 * Holds the category and question arrays; the attribute lets Unity's serializer fill them.
 */
using UnityEngine;


[System.Serializable]
public class GameData {
    public Category[] categories;
    public Question[] questions;
}

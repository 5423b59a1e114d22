using UnityEngine;

/// <summary>
/// The studio's links, opened by the pause menu.
/// </summary>
public class Links_Fun : MonoBehaviour
{
    public string facebook = "https://www.facebook.com/ExampleStudio";
}

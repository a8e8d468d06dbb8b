using UnityEngine;

/// <summary>
/// The sprites of one player's look; both legs and both shoes share one.
/// </summary>
[System.Serializable]
public class Skin {
    public Sprite head;
    public Sprite body;
    public Sprite leftArm;
    public Sprite rightArm;
    public Sprite boha;
    public Sprite leg;
    public Sprite shoe;
}

using UnityEngine;

/// <summary>
/// Keeps the player's XP, saved as a float under ConstantIdentifiers.XP_PREF, which the showroom
/// shows and spends.
/// </summary>
public class ScoreManager
{
    public static ScoreManager Instance { get; } = new ScoreManager();

    public void AddXP(float xp)
    {
        PlayerPrefs.SetFloat(ConstantIdentifiers.XP_PREF, PlayerPrefs.GetFloat(ConstantIdentifiers.XP_PREF) + xp);
        PlayerPrefs.Save();
    }
}

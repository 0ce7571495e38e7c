using UnityEngine;

/// <summary>
/// Signs the local user in to the platform's leaderboards and shows them.
/// </summary>
public class LacrosseLeaderboards : SingletonBehaviour<LacrosseLeaderboards>
{
    public void Login()
    {
        Social.localUser.Authenticate(success =>
        {
            Debug.Log("Leaderboard sign-in " + (success ? "succeeded" : "refused"));
        });
    }

    public void ShowLeaderboardUI()
    {
        Social.ShowLeaderboardUI();
    }
}

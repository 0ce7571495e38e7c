// Stand-ins for the game's Twitter and Facebook sharing (no social service can be reached here):
// posting a score logs what would be posted.
using UnityEngine;

public class LacrosseTwitter : SingletonBehaviour<LacrosseTwitter>
{
    public void PostScore(float score)
    {
        Debug.Log("Twitter: would post a score of " + Mathf.FloorToInt(score));
    }
}

public class LacrosseFacebook : SingletonBehaviour<LacrosseFacebook>
{
    public void PostScore(float score)
    {
        Debug.Log("Facebook: would post a score of " + Mathf.FloorToInt(score));
    }
}

using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Ads: rewarded ads for a revive, the diamond bonus and the better upgrade odds, and a plain ad at
/// game over for players who never paid.
/// </summary>
public static class AdController
{
    public static void ShowRewardAd_Revive()
    {
        Show("rewardedVideo", r =>
        {
            if (r == ShowResult.Finished) GameManager.Revive();
            else Menu_Message.Message_Text("message_ad_close");
        });
    }

    public static void ShowRewardAd_Bonus()
    {
        Show("rewardedVideo", r =>
        {
            if (r == ShowResult.Finished) PlayerData.Data_Save(5, 0, 0, "0");
            else Menu_Message.Message_Text("message_ad_close");
        });
    }

    public static void ShowRewardAd_Upgrade()
    {
        Show("rewardedVideo", r =>
        {
            if (r == ShowResult.Finished) Menu_Costume._Ani_Popup(0);
            else Menu_Costume.Click_Popup_Error(true, 2);
        });
    }

    public static void Show_GameOver()
    {
        Advertisement.Show("video", null);
    }

    static void Show(string placement, System.Action<ShowResult> done)
    {
        Advertisement.Show(placement, new ShowOptions { resultCallback = done });
    }
}

/*
 * Covers the Profile scene's ranking panel, the daily rewarded ad, and the Training scene's
 * loading tip, tutorial, screen size and music. Scores and names are put on the server through Api
 * before the scene loads, and ad requests can be made to fail. Printed captures console output,
 * such as the line the stub's OpenURL writes.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RankingAdsTrainingTests : SceneTest
{
    [Fact]
    public void The_ranking_shows_my_rank_points_event_end_and_the_rankers()
    {
        server.EventEnd = new DateTime(2030, 1, 31);
        // A call without a name scores for the current player, so scores of 9000, 1000 and 300
        // place the player second.
        Api("set_score?score=9000", "first");
        Api("set_score?score=300", "third");
        Api("set_score?score=1000");
        Scenes.Load("Profile");

        Assert.Equal("2 위", TextOf("text_my_rank"));
        Assert.Equal("1000 pt", TextOf("text_my_point"));
        Assert.Equal("2 위", TextOf("text_my_rank_home"));
        Assert.Equal("1000 pt", TextOf("text_my_point_home"));
        // The event end is shown as its date with 24:00 as the time.
        Assert.Equal("2030-01-31 24:00", TextOf("text_event_endday"));
        // Three scores fill three rows, and the fourth row stays hidden.
        Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(0, 4).Select(i => Shown("Ranking_Ranker_List[" + i + "]")));
        // The player's own row carries the CUID from UIDManager as its name.
        Assert.Equal(new[] { "first", UIDManager.GetCUID(), "third" }, Enumerable.Range(0, 3).Select(i => TextOf("Text_Ranker_name[" + i + "]")));
        Assert.Equal("300 pt", TextOf("Text_Ranker_Point[2]"));

        Press("Toogle_swap 1");
        Assert.False(Shown("Ranking_Panel_Group[0]"));
        Assert.True(Shown("Ranking_Panel_Group[1]"));
        Press("Button_Rank_On");
        Assert.True(Shown("ButtonRank"));
        Press("Button_Rank_Off");
        Assert.False(Shown("ButtonRank"));
        // Opening the guide is checked through the line that the stub's OpenURL prints.
        Assert.Contains("OpenURL http://community.example/bbs/board.php?bo_table=trainee_guide&wr_id=6", Printed(() => Press("Go_Fenrotix")));
    }

    [Fact]
    public void Without_rankers_I_am_out_of_the_ranking_and_no_row_shows()
    {
        Scenes.Load("Profile");
        Assert.Equal("순위권 밖", TextOf("text_my_rank"));
        Assert.Equal("순위권 밖", TextOf("text_my_rank_home"));
        Assert.Equal("0 pt", TextOf("text_my_point"));
        Assert.DoesNotContain(Scenes.Objects(), o => o.name.StartsWith("Ranking_Ranker_List") && o.activeSelf);
    }

    [Fact]
    public void More_than_ten_rankers_show_the_top_ten()
    {
        // Twelve players score 100 to 1200. Only ten rows show, from player12 down to player3 with
        // 300.
        for (int i = 1; i <= 12; i++) Api("set_score?score=" + i * 100, "player" + i);
        Scenes.Load("Profile");
        Assert.All(Enumerable.Range(0, 10), i => Assert.True(Shown("Ranking_Ranker_List[" + i + "]")));
        Assert.Equal("player12", TextOf("Text_Ranker_name[0]"));
        Assert.Equal("player3", TextOf("Text_Ranker_name[9]"));
        Assert.Equal("300 pt", TextOf("Text_Ranker_Point[9]"));
    }

    [Fact]
    public void The_daily_ad_pays_two_coins()
    {
        Scenes.Load("Profile");
        Assert.True(Shown("DailyRewardButton"));
        Scenes.Load("Profile");
        Assert.True(Shown("DailyRewardButton"));

        Press("OpenDailyAdsPopup");
        Assert.True(Shown("PopupHolder"));
        // Popups open and close through their x scale, 1 when open and 0 when closed, rather than
        // by being deactivated.
        Assert.Equal(1f, Named("DailyAdsPopup").transform.localScale.x);

        // The ad pays two coins, closes its popup, opens the reward popup and swaps the button for
        // the cleared mark.
        Press("ShowRewardedAd");
        Assert.Equal(2, Coins());
        Assert.Equal(0f, Named("DailyAdsPopup").transform.localScale.x);
        Assert.Equal("2coin has been successfully paid!", TextOf("AdsRewardPopupText"));
        Assert.Equal(1f, Named("AdsRewardPopup").transform.localScale.x);
        Assert.False(Shown("DailyRewardButton"));
        Assert.True(Shown("DailyRewardClear"));
    }

    [Fact]
    public void A_second_ad_the_same_day_pays_nothing_and_the_next_run_hides_the_button()
    {
        Scenes.Load("Profile");
        Press("ShowRewardedAd", "CloseAdsRewardPopup", "ShowRewardedAd");
        // A second request on the same day gets the already-paid text and no coins, and the next
        // load hides the button.
        Assert.Equal("Aready paid!", TextOf("AdsRewardPopupText"));
        Assert.Equal(2, Coins());

        Scenes.Load("Profile");
        Assert.False(Shown("DailyRewardButton"));
        Assert.True(Shown("DailyRewardClear"));
    }

    [Fact]
    public void A_failed_reward_request_keeps_the_button_for_another_try()
    {
        Scenes.Load("Profile");
        server.Failing.Add("wtrainee_dailyads.php");
        Press("ShowRewardedAd");
        // A failed request leaves the button in place, and once the failure clears, a fresh load
        // can still collect the reward.
        Assert.NotEqual("Aready paid!", TextOf("AdsRewardPopupText"));
        Assert.True(Shown("DailyRewardButton"));

        server.Failing.Clear();
        Scenes.Load("Profile");
        Press("ShowRewardedAd");
        Assert.Equal("2coin has been successfully paid!", TextOf("AdsRewardPopupText"));
    }

    [Fact]
    public void The_training_loading_shows_a_tip_then_the_tutorial_the_first_time_only()
    {
        Scenes.Load("Training");
        Assert.True(Shown("Text_Tip"));
        // The tip may be any of these four texts.
        Assert.Contains(TextOf("Text_Tip"), new[] { "캐릭터를 터치하면 다이아를 받을 수 있습니다.", "각 구역별로 쌓을 수 있는 미션이 다릅니다",
            "현재 훈련하기 베타 서비스입니다", "아이돌을 훈련시켜 다이아를 모아보세요." });

        Press("Click_Tip");
        Assert.False(Shown("Text_Tip"));
        Assert.True(Shown("G_Tuto"));
        Press("Click_training_tuto");
        Assert.False(Shown("G_Tuto"));

        // The tutorial follows the tip only on the first visit.
        Scenes.Load("Training");
        Press("Click_Tip");
        Assert.False(Shown("G_Tuto"));
    }

    [Fact]
    public void The_training_screen_sets_its_size_and_finds_the_music()
    {
        string printed = Printed(() => Scenes.Load("Training"));
        // Loading Training sets the width to 600 and logs the size.
        Assert.Equal(600, Screen.width);
        Assert.Contains("화면 사이즈600", printed);

        Training_Sound sound = Named("Training_Sound").GetComponent<Training_Sound>();
        // Reads the private training_bg field by reflection, which must hold the same AudioSource
        // as the SoundManager object.
        object music = typeof(Training_Sound).GetField("training_bg", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sound);
        Assert.Same(Named("SoundManager").GetComponent<AudioSource>(), music);
    }
}

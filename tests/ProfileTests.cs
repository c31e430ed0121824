/*
 * Checks the Profile scene: the free starting cards and first tutorial, the chosen character's
 * lines and how more copies unlock more, and the inventory with its character and star filters. It
 * also covers choosing a profile card, the info popup's level and line locks, recovery from failed
 * card list and detail downloads, and the tutorial and notice popups. Tests change card counts on
 * the server through Api and reload the scene to see what persists.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ProfileTests : SceneTest
{
    /// <summary>
    /// This is the first line of card 1's character, shown when the profile loads and again
    /// whenever the lines wrap around.
    /// </summary>
    const string HyunwooFirstLine = "..넌 오늘 나랑 보충수업이야. 집에 갈 생각하지 마.";

    [Fact]
    public void A_new_player_gets_six_free_cards_and_sees_the_first_with_the_tutorial_once()
    {
        Scenes.Load("Profile");

        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, HeldCards());
        Assert.False(Shown("Image_Loading"));
        Assert.Equal("standing_1", SpriteOf("Image_Char"));
        Assert.Equal("최현우", TextOf("text_name"));
        Assert.Equal(HyunwooFirstLine, TextOf("text_dialogue"));
        Assert.True(Shown("Popup_Tuto_Button"));
        Assert.Equal("tuto_images[0]", SpriteOf("Popup_Tuto_Button_Image"));

        // Loading again must neither repeat the tutorial nor grant the free cards twice, so card 1
        // still has one copy.
        Scenes.Load("Profile");
        Assert.False(Shown("Popup_Tuto_Button"));
        Assert.Equal(1, CountOf(1));
    }

    [Fact]
    public void The_character_says_his_second_line_then_his_first_again()
    {
        Scenes.Load("Profile");
        // With one copy, two lines are open, so the second click wraps back to the first.
        Press("Click_dialogue");
        Assert.Equal("우는 소리 하지마. 안 봐줘.", TextOf("text_dialogue"));
        Press("Click_dialogue");
        Assert.Equal(HyunwooFirstLine, TextOf("text_dialogue"));
    }

    [Fact]
    public void More_copies_of_the_chosen_card_unlock_more_lines()
    {
        Scenes.Load("Profile");
        Api("set_card?card=1&cnt=19");
        // The number after a button name picks an inventory slot, and slot 0 is card 1. Choosing
        // it after raising its count stores four open lines in dia_count. The four clicks below
        // then walk lines two to four and wrap to the first.
        Press("Popup_Profile_Group_On", "Popup_SelectChar 0", "Popup_Select_Confirm");
        Assert.Equal(4, PlayerPrefs.GetInt("dia_count"));

        string[] lines = Enumerable.Range(0, 4).Select(_ => { Press("Click_dialogue"); return TextOf("text_dialogue"); }).ToArray();
        Assert.Equal(new[] { "우는 소리 하지마. 안 봐줘.", "지금 안 되는건 당연한거야. 기죽지 말고 연습이나 해.", "연습 좀 했나보네. 제법.", HyunwooFirstLine }, lines);
    }

    [Fact]
    public void The_inventory_lists_the_held_cards_and_the_dropdowns_filter_them()
    {
        Scenes.Load("Profile");
        Press("Popup_Profile_Group_On");
        Assert.True(Shown("Popup_Profile_Group"));
        Assert.Equal(new[] { "TAG_1", "TAG_2", "TAG_3", "TAG_4", "TAG_5", "TAG_6" }, ShownSprites("profile_group"));
        Assert.Equal("tuto_images[1]", SpriteOf("Popup_Tuto_Button_Image"));

        Press("set Categoty_Char 1", "set Categoty_Star 1");
        Assert.Equal(new[] { "TAG_1" }, ShownSprites("profile_group"));
    }

    [Fact]
    public void The_filters_go_by_character_by_stars_and_by_both()
    {
        Scenes.Load("Profile");
        foreach (int card in new[] { 7, 13, 14, 26 }) Api("set_card?cnt=1&card=" + card);
        Scenes.Load("Profile");
        Press("Popup_Profile_Group_On");

        // Filters combine. Character 1 holds cards 1, 7 and 13. Character 0 clears that filter, so
        // three stars gives 13 and 14. Adding character 2 leaves 14, five stars then leaves 26,
        // and two stars matches none.
        Press("set Categoty_Char 1");
        Assert.Equal(new[] { "TAG_1", "TAG_7", "TAG_13" }, ShownSprites("profile_group"));
        Press("set Categoty_Char 0", "set Categoty_Star 3");
        Assert.Equal(new[] { "TAG_13", "TAG_14" }, ShownSprites("profile_group"));
        Press("set Categoty_Char 2");
        Assert.Equal(new[] { "TAG_14" }, ShownSprites("profile_group"));
        Press("set Categoty_Star 5");
        Assert.Equal(new[] { "TAG_26" }, ShownSprites("profile_group"));
        Press("set Categoty_Star 2");
        Assert.Empty(ShownSprites("profile_group"));
    }

    [Fact]
    public void The_chosen_card_becomes_the_profile_and_a_cancel_keeps_it()
    {
        Scenes.Load("Profile");
        // Slot 2 is card 3. Choosing it opens a confirm popup, and only confirming changes the
        // picture, name, line and pick mark.
        Press("Popup_Profile_Group_On", "Popup_SelectChar 2");
        Assert.True(Shown("Popup_Profile_Confirm"));
        Press("Popup_Select_Confirm");

        Assert.False(Shown("Popup_Profile_Confirm"));
        Assert.Equal("standing_3", SpriteOf("Image_Char"));
        Assert.Equal("이영헌", TextOf("text_name"));
        Assert.Equal("뭐야! 재방송 없다고 했지?! 빠릿빠릿하게 안 해?", TextOf("text_dialogue"));
        Assert.True(Shown("profile_pick[2]"));
        Assert.False(Shown("profile_pick[0]"));

        // Cancelling keeps card 3 as the profile, and the reload below shows that the choice lasts
        // across loads.
        Press("Popup_SelectChar 0", "Popup_Select_Cancel");
        Assert.False(Shown("Popup_Profile_Confirm"));
        Assert.Equal("standing_3", SpriteOf("Image_Char"));

        Scenes.Load("Profile");
        Assert.Equal("standing_3", SpriteOf("Image_Char"));
        Press("Popup_Profile_Group_On");
        Assert.True(Shown("profile_pick[2]"));
    }

    [Fact]
    public void The_card_info_shows_name_level_count_lines_and_detail()
    {
        Scenes.Load("Profile");
        Press("Popup_Profile_Group_On", "Popup_Profile_Info_On 0");

        Assert.True(Shown("Popup_Profile_Info"));
        Assert.Equal("최현우 <연습복>", TextOf("text_info_name"));
        Assert.Equal("standing_1", SpriteOf("Image_info_char"));
        Assert.Equal("Lv.1", TextOf("text_LV"));
        Assert.Equal("1/10", TextOf("text_pnum"));
        Assert.Equal(HyunwooFirstLine, TextOf("Profile_Info_Text[0]"));
        Assert.Equal(new[] { false, false, true, true, true }, Enumerable.Range(0, 5).Select(i => Shown("Profile_Info_Text_Lock[" + i + "]")));
        Assert.False(Shown("Button_Cstory"));
        Assert.Equal("tuto_images[2]", SpriteOf("Popup_Tuto_Button_Image"));

        Press("Click_Detail_Card_On");
        Assert.True(Shown("Popup_Gotcha_D_bg"));
        Assert.Equal("gacha_1", SpriteOf("Popup_Gotcha_D_Card"));
        Press("Click_Detail_Card_Off", "Popup_Profile_Info_Off");
        Assert.False(Shown("Popup_Gotcha_D_bg"));
        Assert.False(Shown("Popup_Profile_Info"));
    }

    [Fact]
    public void Level_unlocked_lines_and_the_story_button_follow_the_card()
    {
        Scenes.Load("Profile");
        Api("set_card?card=1&cnt=14");
        Api("set_card?card=2&cnt=24");
        Api("set_card?card=3&cnt=30");
        Api("set_card?card=26&cnt=1");
        Scenes.Load("Profile");
        Press("Popup_Profile_Group_On");

        (string level, string count, int open)[] expected = { ("Lv.2", "5/10", 3), ("Lv.3", "5/10", 4), ("Lv.Max", "총카드 개수 : 31", 5) };
        // Each entry holds the level text, count text and number of open lines for slots 0 to 2.
        // Card 3 reports 31 copies after the count of 30 set above, and it shows that total
        // instead of a count toward the next level.
        for (int i = 0; i < 3; i++)
        {
            Press("Popup_Profile_Info_On " + i);
            Assert.Equal(expected[i].level, TextOf("text_LV"));
            Assert.Equal(expected[i].count, TextOf("text_pnum"));
            Assert.Equal(expected[i].open, Enumerable.Range(0, 5).Count(n => !Shown("Profile_Info_Text_Lock[" + n + "]")));
            Assert.False(Shown("Button_Cstory"));
        }
        // Slot 6 is card 26, the seventh held card in id order, and unlike the others it shows the
        // story button.
        Press("Popup_Profile_Info_On 6");
        Assert.Equal("민지성 <겨울>", TextOf("text_info_name"));
        Assert.True(Shown("Button_Cstory"));
    }

    [Fact]
    public void A_failed_card_list_grants_no_free_cards_again()
    {
        Scenes.Load("Profile");
        // With the card list failing, the scene is loaded directly and the player loop is run
        // until it settles. Card 1 still having one copy shows that the free cards were not
        // granted again.
        server.Failing.Add("all_card");
        SceneManager.LoadScene("Profile");
        Assert.True(PlayerLoop.RunUntilIdle(1000));
        Assert.Equal(1, CountOf(1));
    }

    [Fact]
    public void A_failed_detail_download_keeps_the_old_details_and_is_tried_again()
    {
        Scenes.Load("Profile");
        // A newer detail version is offered but its download fails, so the old detail sprite
        // stays. Once downloads work, the next load stores version 2.
        server.DetailVersion = 2;
        server.Failing.Add("carddetail");
        Scenes.Load("Profile");
        Press("Popup_Profile_Group_On", "Popup_Profile_Info_On 0", "Click_Detail_Card_On");
        Assert.Equal("gacha_1", SpriteOf("Popup_Gotcha_D_Card"));

        server.Failing.Clear();
        Scenes.Load("Profile");
        Assert.Equal(2, PlayerPrefs.GetInt("Detail_Version"));
    }

    [Fact]
    public void The_tutorials_and_notices_open_and_close()
    {
        Scenes.Load("Profile");
        Press("Popup_Tuto_Off");
        Assert.False(Shown("Popup_Tuto_Button"));

        Press("Popup_totu_notice");
        Assert.True(Shown("Popup_Tuto2_Button"));
        Assert.Equal("tuto_images[0]", SpriteOf("Popup_Tuto2_Button_Image"));
        // The notice tutorial steps through images 0 to 3, and the fifth click closes it.
        for (int i = 1; i < 4; i++)
        {
            Press("Click_Tuto_Button");
            Assert.Equal("tuto_images[" + i + "]", SpriteOf("Popup_Tuto2_Button_Image"));
        }
        Press("Click_Tuto_Button");
        Assert.False(Shown("Popup_Tuto2_Button"));

        // Each entry names the button that opens a notice, the button that closes it, and the
        // popup itself.
        foreach ((string on, string off, string popup) in new[] { ("Popup_Notice_On", "Popup_Notice_Confirm", "Popup_Notice"),
            ("Popup_Notice_On3", "Popup_Notice_Confirm3", "Popup_Notice3"), ("Popup_Notice_Detail_On", "Popup_Notice_Detail_Off", "Popup_Notice_Detail"),
            ("Popup_Notice_Detail2_On", "Popup_Notice_Detail2_Off", "Popup_Notice_Detail2") })
        {
            Press(on);
            Assert.True(Shown(popup));
            Press(off);
            Assert.False(Shown(popup));
        }
    }
}

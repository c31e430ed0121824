/*
 * Exercises card draws started from the Profile scene. Each test sets the server's starting coins,
 * loads the scene and may seed Random to fix the drawn card. It then presses named buttons in
 * order and checks coins, points, held card counts and what the reveal and result popups show. The
 * tests cover one and ten normal draws, an event draw, and a draw refused for lack of coins.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DrawTests : SceneTest
{
    /// <summary>
    /// These are the card ids a normal draw may give, and every drawn card is checked against them;
    /// 10 to 12 are not among them.
    /// </summary>
    static readonly int[] normalCards = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 };
    /// <summary>
    /// The event list adds cards 55 to 64 to the normal ones.
    /// </summary>
    static readonly int[] eventCards = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 55, 56, 57, 58, 59, 60, 61, 62, 63, 64 };

    /// <summary>
    /// Result sprites are named like TAG_21, so Substring(4) drops the four-character prefix and
    /// leaves 21.
    /// </summary>
    static int[] Results() => ShownSprites("gotcha_result").Select(tag => int.Parse(tag.Substring(4))).ToArray();

    [Fact]
    public void One_normal_draw_takes_five_coins_gives_points_and_reveals_a_rare_card()
    {
        // One draw costs five coins, so 7 leaves the 2 checked below. The 500 points it earns also
        // show in the first ranker row.
        server.StartCoin = 7;
        Scenes.Load("Profile");
        Random.InitState(12);   // draws card 21, four stars
        Press("Popup_Gotcha_Nomal_On", "Gotcha_Card 1");

        Assert.False(Shown("Popup_Gotcha"));
        Assert.Equal(2, Coins());
        Assert.Equal("500 pt", TextOf("text_my_point"));
        Assert.Equal("500 pt", TextOf("Text_Ranker_Point[0]"));
        Assert.Equal(1, CountOf(21));
        Assert.True(Shown("Button_Loading_Ticket"));

        Press("Button_Ticket");
        Assert.Equal("gatcha_21", SpriteOf("Image_gotcha_proceed"));
        Assert.Equal("standing_21", SpriteOf("Image_gotcha_proceed_char"));
        Assert.Equal("눈 깜빡할 사이 반하는 마법을 보여줄게!", TextOf("rare_effect_text"));
        Assert.Equal(4, Enumerable.Range(0, 5).Count(i => Shown("Image_Group_Star[" + i + "]")));
        Assert.True(Shown("button_result"));

        Press("Finish_Proceed_Card");
        Assert.True(Shown("Popup_Gotcha_Result"));
        Assert.Equal(new[] { "TAG_21" }, ShownSprites("gotcha_result"));

        Press("Popup_resultOff");
        Assert.True(Shown("Popup_Profile_Group"));
        Assert.Contains("TAG_21", ShownSprites("profile_group"));
    }

    [Fact]
    public void Ten_normal_draws_pause_between_cards_and_can_be_skipped_to_the_list()
    {
        // Ten draws cost 45 of the 50 coins, leaving 5, and earn 7000 points.
        server.StartCoin = 50;
        Scenes.Load("Profile");
        Press("Popup_Gotcha_Nomal_On", "Gotcha_Card 10");
        Assert.Equal(5, Coins());
        Assert.Equal("7000 pt", TextOf("text_my_point"));

        Assert.False(Scenes.Press("Button_Ticket"));
        // The reveal stops between cards with the time scale at zero. Each shown sprite is kept so
        // it can be compared with the order of the result list.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("button_pause"));
        string first = SpriteOf("Image_gotcha_proceed");
        Assert.False(Scenes.Press("PuaseProceed"));
        Assert.True(Shown("button_pause"));
        string second = SpriteOf("Image_gotcha_proceed");

        Press("Button_SkipViewCard");
        Assert.Equal(1f, Time.timeScale);
        int[] drawn = Results();
        Assert.Equal(10, drawn.Length);
        Assert.Equal(new[] { first, second }, drawn.Take(2).Select(card => "gatcha_" + card));
        Assert.All(drawn, card => Assert.Contains(card, normalCards));
        // The six free cards plus ten drawn make 16 copies in all, whatever duplicates were drawn.
        Assert.Equal(16, HeldCards().Sum(CountOf));
    }

    [Fact]
    public void An_event_draw_takes_its_card_from_the_event_tables_and_closes_its_popup()
    {
        server.StartCoin = 5;
        Scenes.Load("Profile");
        Random.InitState(7);   // the seventh of the event's one-star cards: 57, held by no normal table
        Press("Popup_Gotcha_Event_On");
        Assert.True(Shown("Popup_Gotcha2"));
        Press("E_Gotcha_Card 1");

        Assert.False(Shown("Popup_Gotcha2"));
        Assert.Equal(0, Coins());
        Press("Button_Ticket", "Button_SkipViewCard");
        Assert.Equal(new[] { 57 }, Results());
        Assert.Contains(57, eventCards);
        Assert.DoesNotContain(57, normalCards);
    }

    [Fact]
    public void Too_few_coins_show_the_notice_and_take_nothing()
    {
        // 44 coins is one short of the 45 that ten draws cost.
        server.StartCoin = 44;
        Scenes.Load("Profile");
        Press("Popup_Gotcha_Nomal_On", "Gotcha_Card 10");

        Assert.True(Shown("Popup_Notice3"));
        Assert.Equal(44, Coins());
        Assert.Equal("순위권 밖", TextOf("text_my_rank"));
        Assert.Equal(6, HeldCards().Sum(CountOf));
    }
}

/*
 * Drives a card-collection screen: it asks a game server which cards the player owns, downloads
 * card art from remote asset bundles, and shows the cards in an inventory filtered by two
 * dropdowns, a profile with cycling dialogue, and a per-card info panel whose text lines unlock
 * with the number of copies owned. Startup runs as a chain of coroutines: Awake starts
 * Check_Cards, whose parsed reply feeds Load_Tag_Image, then Check_DetailC, then Save_DetailC or
 * Load_DetailC, and only after that does Open_UI_Event show the chosen card. Paid draws go
 * Gotcha_Card or E_Gotcha_Card, Update_Have_Coin, Go_Gotcha, a weighted pick per draw in
 * Random_Card, and then two loaders whose sprites feed the animated reveal in Card_Proceed_View
 * and Rotatestar and finally Show_Result_Gotcha. State passes between these steps through private
 * fields and PlayerPrefs keys such as pick_card, char_illu, dia_count, tuto_num, detail_num and
 * result_count. Closing the result popup reloads the scene so Awake starts over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.IO;


/// <summary>
/// Every sprite dictionary and counter lives on this one component, so all coroutines started here
/// share them, and StopAllCoroutines in Button_SkipViewCard halts every one of them at once.
/// </summary>
public class UI_Profile_Manager : MonoBehaviour
{
    //get values:
    private static int gotcha_one_price = 5;
    /// <summary>
    /// Price of ten draws; Go_Gotcha maps a charge of 45 to 45 - 35 = 10 draws, so this value must
    /// stay in step with that branch.
    /// </summary>
    private static int gotcha_ten_price = 45;

    //get prefab:
    public Ranking_Manager RKManager;
    public GameObject Ranking_Panel;

    /// <summary>
    /// Inventory slots, filled from index 0 by Switch_Inventory_Category. The array needs at least
    /// as many entries as the player owns cards, and profile_pick must run parallel to it because
    /// Check_Pick_Card uses the same index for both.
    /// </summary>
    public GameObject[] profile_group;
    public GameObject[] profile_pick;
    /// <summary>
    /// Result slots for the draw summary; Show_Result_Gotcha writes indices 0 to result_count - 1,
    /// so ten entries are needed for a ten-draw.
    /// </summary>
    public GameObject[] gotcha_result;
    /// <summary>
    /// Five dialogue lines in the info panel, filled by Set_Info_Text in the order text_1 to
    /// text_5. Profile_Info_Text_Lock holds the five covers that Card_Level_Case shows or hides by
    /// the same index.
    /// </summary>
    public GameObject[] Profile_Info_Text;
    public GameObject[] Profile_Info_Text_Lock;
    /// <summary>
    /// Star icons revealed one at a time by Rotatestar; the index runs up to star_count - 1, so at
    /// least five entries are needed for a five-star card.
    /// </summary>
    public GameObject[] Image_Group_Star;

    public GameObject Image_gotcha_proceed_bg;
    public GameObject Image_gotcha_proceed;
    public GameObject Image_gotcha_proceed_char;
    public GameObject Image_Loading;
    public GameObject Image_Loading_Ticket_bg;
    public GameObject Image_Loading_Ticket;

    public GameObject Button_Loading_Ticket;
    public GameObject Button_Ticket_Start;
    public GameObject Button_Cstory;
    public GameObject Image_Card_Full;
    public GameObject Popup_Tuto_Button;
    public GameObject Popup_Tuto_Button_Image;
    public GameObject Popup_Tuto2_Button;
    public GameObject Popup_Tuto2_Button_Image;
    public GameObject Popup_Profile_Group;
    public GameObject Popup_Profile_Info;
    public GameObject Popup_Gotcha;
    public GameObject Popup_Gotcha2;
    public GameObject Popup_Profile_Confirm;
    public GameObject Popup_Gotcha_Result;
    public GameObject Popup_Notice_Detail;
    public GameObject Popup_Notice_Detail2;
    public GameObject Popup_Gotcha_D_bg;
    public GameObject Popup_Gotcha_D_Card;
    public GameObject Popup_Notice;
    public GameObject Popup_Notice3;

    public GameObject Firework;
    public GameObject SwapCard;
    public GameObject rare_effect;
    public GameObject rare_effect_text;

    public Sprite[] tuto_images;

    public GameObject button_result;
    public GameObject button_pause;

    public Text text_dialogue;
    public Text text_name;
    public Text text_info_name;
    public Text text_LV;
    public Text text_pnum;

    IEnumerator coroutine_viewcard;
    IEnumerator coroutine_viewstar;

    //dialogue value
    private int dia_cur_count;
    /// <summary>
    /// dia_cur_count is the step of the dialogue cycle in Click_dialogue, from 1 to 4.
    /// dia_max_count is how many of the five lines the chosen card unlocks, and it is persisted as
    /// dia_count.
    /// </summary>
    private int dia_max_count;

    //check
    private int parse_int;
    /// <summary>
    /// Card count read from the server reply by Parse_Cards_Count. Switch_Inventory_Category hides
    /// this many slots first and, for the unfiltered view, fills this many.
    /// </summary>
    private int all_cards_count;

    /// <summary>
    /// Comma-separated card numbers with the quotes removed; Parse_Value appends to it and
    /// Parse_Card_Case splits it. It starts empty on each scene load because the reload creates a
    /// new component.
    /// </summary>
    private string parse_cards_gnum = string.Empty;
    private string[] card_case;

    /// <summary>
    /// Dialogue and names keyed by card number, filled once by Set_ProfileData. A lookup of a
    /// number that was not added there throws KeyNotFoundException.
    /// </summary>
    private Dictionary<int, Char_Info> ch_info = new Dictionary<int, Char_Info>();

    private Dictionary<int, Sprite> card_main = new Dictionary<int, Sprite>();
    private Dictionary<int, Sprite> card_main2 = new Dictionary<int, Sprite>();
    private Dictionary<int, Sprite> card_tag = new Dictionary<int, Sprite>();
    /// <summary>
    /// Tag sprites keyed by card number, used by every inventory slot; card_tag holds the same
    /// sprites keyed by load position instead.
    /// </summary>
    private Dictionary<int, Sprite> card_inventory = new Dictionary<int, Sprite>();
    /// <summary>
    /// Large detail art, and in card_main2 the standing art, both keyed by card number and filled
    /// by Load_DetailC from the bundles saved on disk.
    /// </summary>
    private Dictionary<int, Sprite> card_detail = new Dictionary<int, Sprite>();
    /// <summary>
    /// card_proceed and card_proceed_char hold reveal art keyed by draw position 0 to n-1, and
    /// card_result_temp holds the small result sprites by the same position, so index i in each of
    /// them refers to result_num[i].
    /// </summary>
    private Dictionary<int, Sprite> card_proceed = new Dictionary<int, Sprite>();
    private Dictionary<int, Sprite> card_result_temp = new Dictionary<int, Sprite>();
    private Dictionary<int, Sprite> card_proceed_char = new Dictionary<int, Sprite>();

    /// <summary>
    /// Owned card numbers in the order the server listed them; every filter in
    /// Switch_Inventory_Category keeps this order.
    /// </summary>
    private int[] card_case2;

    /// <summary>
    /// Card numbers drawn in the current batch, in draw order; Card_Proceed_View reads it at
    /// card_proceed_temp.
    /// </summary>
    private List<int> result_num = new List<int>();

    private int char_num;
    private int int_checkpick;

    private static string url_cardmain = "https://s3.ap-northeast-2.amazonaws.com/mibelix/secretlovegame/assetbundles/test/cardmain";
    private static string url_cardtag = "https://s3.ap-northeast-2.amazonaws.com/mibelix/secretlovegame/assetbundles/test/cardtag";
    private static string url_cardproceed = "https://s3.ap-northeast-2.amazonaws.com/mibelix/secretlovegame/assetbundles/test/cardproceed";
    private static string url_carddetail = "https://s3.ap-northeast-2.amazonaws.com/mibelix/secretlovegame/assetbundles/test/carddetail";

    private int check_illu;
    /// <summary>
    /// Copies the server reports for the card last asked about through Check_GetCard.
    /// Popup_Select_Confirm derives the dialogue limit from it, so it reflects whichever request
    /// finished last.
    /// </summary>
    private int card_case_count = 0;

    /// <summary>
    /// Position in result_num of the card being revealed; Rotatestar advances it after each card of
    /// a multi-draw.
    /// </summary>
    private int card_proceed_temp = 0;
    private int card_check_rare;
    private int star_count;
    /// <summary>
    /// Step of the second tutorial slideshow, from 0 to 4, advanced by Click_Tuto_Button.
    /// </summary>
    private int click_check;
    /// <summary>
    /// cur_coin is the balance from get_user_coin, and up_coin is the balance returned by
    /// set_user_coin after charging. Go_Gotcha requires cur_coin to equal up_coin plus the price.
    /// </summary>
    private int cur_coin;
    private int up_coin;
    /// <summary>
    /// Draws made so far in this batch. Random_Card starts the loaders when it reaches the batch
    /// size of 1 or 10, and Show_Result_Gotcha resets it.
    /// </summary>
    private int result_check_count = 0;

    /// <summary>
    /// List copies of the star arrays, built by Set_Star_Index and used for the Contains checks in
    /// Set_Star_Count and Check_case_rare.
    /// </summary>
    private List<int> temp_star_one = new List<int>();
    private List<int> temp_star_two = new List<int>();
    private List<int> temp_star_three = new List<int>();
    private List<int> temp_star_four = new List<int>();
    private List<int> temp_star_five = new List<int>();

    //inventory category
    public GameObject Categoty_Char;
    public GameObject Categoty_Star;

    /// <summary>
    /// Texts of the selected dropdown options; their concatenation is the switch key in
    /// Switch_Inventory_Category. Awake sets both to the same default text, which selects the
    /// unfiltered view.
    /// </summary>
    private string str_category_char = string.Empty;
    private string str_category_star = string.Empty;

    /// <summary>
    /// Card numbers shown in the inventory, by slot index. Popup_SelectChar and
    /// Popup_Profile_Info_On turn a clicked slot index into a card number through this list.
    /// </summary>
    private List<int> temp_card_int = new List<int>();

    /// <summary>
    /// Card numbers grouped per character, matched against owned cards by the character filters.
    /// </summary>
    private static int[] chw = { 1, 7, 13, 19, 25, 31, 37, 49, 55, 56 };
    private static int[] mjs = { 2, 8, 14, 20, 26, 32, 44, 50, 57 };
    private static int[] eyh = { 3, 9, 15, 21, 27, 33, 39, 45, 51, 58, 59 };
    private static int[] kjh = { 4, 16, 22, 28, 34, 40, 46, 52, 60 };
    private static int[] ych = { 5, 17, 23, 29, 35, 53, 61, 62 };
    private static int[] eeh = { 6, 18, 24, 30, 36, 54, 63, 64 };

    /// <summary>
    /// Card numbers by star tier. Set_Star_Count checks tiers one to four and treats any other
    /// number as five stars, and Check_case_rare treats tiers four and five as rare.
    /// </summary>
    private static int[] star_one = { 1, 2, 3, 4, 5, 6, 51, 52, 57, 60 };
    private static int[] star_two = { 7, 8, 9, 49, 50, 56, 64 };
    private static int[] star_three = { 13, 14, 15, 16, 17, 18, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 53, 54, 59, 62 };
    private static int[] star_four = { 19, 20, 21, 22, 23, 24, 25, 37, 39, 40, 58, 63 };
    private static int[] star_five = { 26, 44, 45, 46, 55, 61 };
    /// <summary>
    /// Cards whose info panel shows Button_Cstory; it holds the same numbers as star_five.
    /// </summary>
    private static int[] i_check_story = { 26, 44, 45, 46, 55, 61 };


    /// <summary>
    /// Event draw pools, chosen by Luck_Event_Check with weights of 54, 20, 15, 10 and 1 percent.
    /// </summary>
    private static int[] card_event_one_s4 = { 1, 2, 3, 4, 5, 6, 57, 60 };
    private static int[] card_event_two_s4 = { 7, 8, 9, 56, 64 };
    private static int[] card_event_three_s4 = { 13, 14, 15, 16, 17, 18, 59, 62 };
    private static int[] card_event_four_s4 = { 19, 20, 21, 22, 23, 24, 58 };
    private static int[] card_event_five_s4 = { 55, 61 };

    /// <summary>
    /// Normal draw pools: Luck_Nomal_Check picks card_leo_d 60 percent of the time, card_leo_c 30,
    /// card_leo_b 6 and card_leo_a 4 percent.
    /// </summary>
    private static int[] card_leo_a = { 19, 20, 21, 22, 23, 24 };
    private static int[] card_leo_b = { 13, 14, 15, 16, 17, 18 };
    private static int[] card_leo_c = { 7, 8, 9 };
    private static int[] card_leo_d = { 1, 2, 3, 4, 5, 6 };
    
    /// <summary>
    /// Opens the info panel after a two-second wait. num is an inventory slot index, not a card
    /// number.
    /// </summary>
    IEnumerator Delay_Story_Finish(int num)
    {
        yield return new WaitForSeconds(2f);
        Popup_Profile_Info_On(num);
    }

    /// <summary>
    /// Rebuilds the five star lists from the static arrays; the Clear calls make a repeated call
    /// leave no duplicates.
    /// </summary>
    private void Set_Star_Index()
    {
        temp_star_one.Clear();
        temp_star_two.Clear();
        temp_star_three.Clear();
        temp_star_four.Clear();
        temp_star_five.Clear();

        for (int i = 0; i < star_one.Length; i++)
        {
            temp_star_one.Add(star_one[i]);
        }
        for (int i = 0; i < star_two.Length; i++)
        {
            temp_star_two.Add(star_two[i]);
        }
        for (int i = 0; i < star_three.Length; i++)
        {
            temp_star_three.Add(star_three[i]);
        }
        for (int i = 0; i < star_four.Length; i++)
        {
            temp_star_four.Add(star_four[i]);
        }
        for (int i = 0; i < star_five.Length; i++)
        {
            temp_star_five.Add(star_five[i]);
        }
    }

    /// <summary>
    /// Called by the character dropdown. It combines the selected option text with the current star
    /// text and rebuilds the inventory.
    /// </summary>
    public void Click_Category_Char() {
        int id_num = Categoty_Char.GetComponent<Dropdown>().value;
        str_category_char = Categoty_Char.GetComponent<Dropdown>().options[id_num].text;
        Switch_Inventory_Category(str_category_char + str_category_star);
    }

    public void Click_Category_Star()
    {
        int id_num = Categoty_Star.GetComponent<Dropdown>().value;
        str_category_star = Categoty_Star.GetComponent<Dropdown>().options[id_num].text;
        Switch_Inventory_Category(str_category_char + str_category_star);
    }

    /// <summary>
    /// Rebuilds the inventory for a key made of the character text followed by the star text. Every
    /// slot up to all_cards_count is hidden first, then temp_card_int is rebuilt and slots 0 to n-1
    /// receive the matching tag sprites in server order. For example, owning 1, 7, 13 and 3 and
    /// picking the chw character with the one-star text keeps 1, 7 and 13 in the first pass and
    /// only 1 in the second, so one slot shows.
    /// </summary>
    public void Switch_Inventory_Category(string category) {
        temp_card_int.Clear();
        // Holds the character-filtered cards for the combined cases before the star filter narrows
        // them into temp_card_int.
        List<int> temp_int = new List<int>();

        for (int a = 0; a < all_cards_count; a++) {
            profile_group[a].SetActive(false);
        }

        switch (category) {
            // Both dropdowns at their default text: every owned card, in server order.
            case "전체전체":
                for (int i = 0; i < all_cards_count; i++)
                {
                    temp_card_int.Add(card_case2[i]);
                    // temp_card_int grows by one on each pass, so index i always has a value here,
                    // and Check_Pick_Card only scans the slots already filled.
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                    // open_info, when 1, asks for the info panel of card detail_num to reopen. The
                    // flag is cleared on the first match, so it fires once.
                    if (PlayerPrefs.GetInt("open_info") ==1)
                    {
                        // Tag sprites are named TAG_ followed by the card number, so Substring(4)
                        // yields the number; for example, TAG_13 gives 13.
                        string check_num = profile_group[i].GetComponent<Image>().sprite.name.Substring(4);
                        if (check_num == (PlayerPrefs.GetInt("detail_num")).ToString()) {
                            PlayerPrefs.SetInt("open_info", 0);
                            // Passes the slot index i; Popup_Profile_Info_On maps it back to the
                            // card number.
                            StartCoroutine(Delay_Story_Finish(i));
                        }
                    }
                }
                break;

            // Character-only cases. The outer loop walks the owned cards, so the order and any
            // repeats follow card_case2, not the character array.
            case "최현우전체":
                for (int i =0; i < card_case2.Length; i++) {
                    for (int j = 0; j < chw.Length; j++) {
                        if (card_case2[i] == chw[j]) {
                            temp_card_int.Add(chw[j]);
                        }
                    }
                }
                // Filling starts at slot 0, so slots past the filtered count stay hidden from the
                // first loop.
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "민지성전체":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < mjs.Length; j++)
                    {
                        if (card_case2[i] == mjs[j])
                        {
                            temp_card_int.Add(mjs[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "이영헌전체":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < eyh.Length; j++)
                    {
                        if (card_case2[i] == eyh[j])
                        {
                            temp_card_int.Add(eyh[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "김정현전체":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < kjh.Length; j++)
                    {
                        if (card_case2[i] == kjh[j])
                        {
                            temp_card_int.Add(kjh[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "윤찬희전체":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < ych.Length; j++)
                    {
                        if (card_case2[i] == ych[j])
                        {
                            temp_card_int.Add(ych[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "이은호전체":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < eeh.Length; j++)
                    {
                        if (card_case2[i] == eeh[j])
                        {
                            temp_card_int.Add(eeh[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            // Star-only cases filter the owned cards by one tier, across all characters.
            case "전체★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < star_one.Length; j++)
                    {
                        if (card_case2[i] == star_one[j])
                        {
                            temp_card_int.Add(star_one[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "전체★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < star_two.Length; j++)
                    {
                        if (card_case2[i] == star_two[j])
                        {
                            temp_card_int.Add(star_two[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "전체★★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < star_three.Length; j++)
                    {
                        if (card_case2[i] == star_three[j])
                        {
                            temp_card_int.Add(star_three[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "전체★★★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < star_four.Length; j++)
                    {
                        if (card_case2[i] == star_four[j])
                        {
                            temp_card_int.Add(star_four[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "전체★★★★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < star_five.Length; j++)
                    {
                        if (card_case2[i] == star_five[j])
                        {
                            temp_card_int.Add(star_five[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;


            // Combined cases filter twice: by the character array into temp_int, then by the tier
            // into temp_card_int.
            case "최현우★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < chw.Length; j++)
                    {
                        if (card_case2[i] == chw[j])
                        {
                            temp_int.Add(chw[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_one.Length; j++)
                    {
                        if (temp_int[i] == star_one[j])
                        {
                            temp_card_int.Add(star_one[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "최현우★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < chw.Length; j++)
                    {
                        if (card_case2[i] == chw[j])
                        {
                            temp_int.Add(chw[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_two.Length; j++)
                    {
                        if (temp_int[i] == star_two[j])
                        {
                            temp_card_int.Add(star_two[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "최현우★★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < chw.Length; j++)
                    {
                        if (card_case2[i] == chw[j])
                        {
                            temp_int.Add(chw[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_three.Length; j++)
                    {
                        if (temp_int[i] == star_three[j])
                        {
                            temp_card_int.Add(star_three[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "최현우★★★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < chw.Length; j++)
                    {
                        if (card_case2[i] == chw[j])
                        {
                            temp_int.Add(chw[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_four.Length; j++)
                    {
                        if (temp_int[i] == star_four[j])
                        {
                            temp_card_int.Add(star_four[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "최현우★★★★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < chw.Length; j++)
                    {
                        if (card_case2[i] == chw[j])
                        {
                            temp_int.Add(chw[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_five.Length; j++)
                    {
                        if (temp_int[i] == star_five[j])
                        {
                            temp_card_int.Add(star_five[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "민지성★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < mjs.Length; j++)
                    {
                        if (card_case2[i] == mjs[j])
                        {
                            temp_int.Add(mjs[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_one.Length; j++)
                    {
                        if (temp_int[i] == star_one[j])
                        {
                            temp_card_int.Add(star_one[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "민지성★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < mjs.Length; j++)
                    {
                        if (card_case2[i] == mjs[j])
                        {
                            temp_int.Add(mjs[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_two.Length; j++)
                    {
                        if (temp_int[i] == star_two[j])
                        {
                            temp_card_int.Add(star_two[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "민지성★★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < mjs.Length; j++)
                    {
                        if (card_case2[i] == mjs[j])
                        {
                            temp_int.Add(mjs[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_three.Length; j++)
                    {
                        if (temp_int[i] == star_three[j])
                        {
                            temp_card_int.Add(star_three[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "민지성★★★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < mjs.Length; j++)
                    {
                        if (card_case2[i] == mjs[j])
                        {
                            temp_int.Add(mjs[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_four.Length; j++)
                    {
                        if (temp_int[i] == star_four[j])
                        {
                            temp_card_int.Add(star_four[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "민지성★★★★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < mjs.Length; j++)
                    {
                        if (card_case2[i] == mjs[j])
                        {
                            temp_int.Add(mjs[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_five.Length; j++)
                    {
                        if (temp_int[i] == star_five[j])
                        {
                            temp_card_int.Add(star_five[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "이영헌★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < eyh.Length; j++)
                    {
                        if (card_case2[i] == eyh[j])
                        {
                            temp_int.Add(eyh[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_one.Length; j++)
                    {
                        if (temp_int[i] == star_one[j])
                        {
                            temp_card_int.Add(star_one[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "이영헌★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < eyh.Length; j++)
                    {
                        if (card_case2[i] == eyh[j])
                        {
                            temp_int.Add(eyh[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_two.Length; j++)
                    {
                        if (temp_int[i] == star_two[j])
                        {
                            temp_card_int.Add(star_two[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "이영헌★★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < eyh.Length; j++)
                    {
                        if (card_case2[i] == eyh[j])
                        {
                            temp_int.Add(eyh[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_three.Length; j++)
                    {
                        if (temp_int[i] == star_three[j])
                        {
                            temp_card_int.Add(star_three[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "이영헌★★★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < eyh.Length; j++)
                    {
                        if (card_case2[i] == eyh[j])
                        {
                            temp_int.Add(eyh[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_four.Length; j++)
                    {
                        if (temp_int[i] == star_four[j])
                        {
                            temp_card_int.Add(star_four[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "이영헌★★★★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < eyh.Length; j++)
                    {
                        if (card_case2[i] == eyh[j])
                        {
                            temp_int.Add(eyh[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_five.Length; j++)
                    {
                        if (temp_int[i] == star_five[j])
                        {
                            temp_card_int.Add(star_five[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "김정현★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < kjh.Length; j++)
                    {
                        if (card_case2[i] == kjh[j])
                        {
                            temp_int.Add(kjh[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_one.Length; j++)
                    {
                        if (temp_int[i] == star_one[j])
                        {
                            temp_card_int.Add(star_one[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "김정현★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < kjh.Length; j++)
                    {
                        if (card_case2[i] == kjh[j])
                        {
                            temp_int.Add(kjh[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_two.Length; j++)
                    {
                        if (temp_int[i] == star_two[j])
                        {
                            temp_card_int.Add(star_two[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "김정현★★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < kjh.Length; j++)
                    {
                        if (card_case2[i] == kjh[j])
                        {
                            temp_int.Add(kjh[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_three.Length; j++)
                    {
                        if (temp_int[i] == star_three[j])
                        {
                            temp_card_int.Add(star_three[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "김정현★★★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < kjh.Length; j++)
                    {
                        if (card_case2[i] == kjh[j])
                        {
                            temp_int.Add(kjh[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_four.Length; j++)
                    {
                        if (temp_int[i] == star_four[j])
                        {
                            temp_card_int.Add(star_four[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "김정현★★★★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < kjh.Length; j++)
                    {
                        if (card_case2[i] == kjh[j])
                        {
                            temp_int.Add(kjh[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_five.Length; j++)
                    {
                        if (temp_int[i] == star_five[j])
                        {
                            temp_card_int.Add(star_five[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;


            case "윤찬희★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < ych.Length; j++)
                    {
                        if (card_case2[i] == ych[j])
                        {
                            temp_int.Add(ych[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_one.Length; j++)
                    {
                        if (temp_int[i] == star_one[j])
                        {
                            temp_card_int.Add(star_one[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "윤찬희★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < ych.Length; j++)
                    {
                        if (card_case2[i] == ych[j])
                        {
                            temp_int.Add(ych[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_two.Length; j++)
                    {
                        if (temp_int[i] == star_two[j])
                        {
                            temp_card_int.Add(star_two[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "윤찬희★★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < ych.Length; j++)
                    {
                        if (card_case2[i] == ych[j])
                        {
                            temp_int.Add(ych[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_three.Length; j++)
                    {
                        if (temp_int[i] == star_three[j])
                        {
                            temp_card_int.Add(star_three[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "윤찬희★★★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < ych.Length; j++)
                    {
                        if (card_case2[i] == ych[j])
                        {
                            temp_int.Add(ych[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_four.Length; j++)
                    {
                        if (temp_int[i] == star_four[j])
                        {
                            temp_card_int.Add(star_four[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "윤찬희★★★★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < ych.Length; j++)
                    {
                        if (card_case2[i] == ych[j])
                        {
                            temp_int.Add(ych[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_five.Length; j++)
                    {
                        if (temp_int[i] == star_five[j])
                        {
                            temp_card_int.Add(star_five[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "이은호★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < eeh.Length; j++)
                    {
                        if (card_case2[i] == eeh[j])
                        {
                            temp_int.Add(eeh[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_one.Length; j++)
                    {
                        if (temp_int[i] == star_one[j])
                        {
                            temp_card_int.Add(star_one[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "이은호★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < eeh.Length; j++)
                    {
                        if (card_case2[i] == eeh[j])
                        {
                            temp_int.Add(eeh[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_two.Length; j++)
                    {
                        if (temp_int[i] == star_two[j])
                        {
                            temp_card_int.Add(star_two[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "이은호★★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < eeh.Length; j++)
                    {
                        if (card_case2[i] == eeh[j])
                        {
                            temp_int.Add(eeh[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_three.Length; j++)
                    {
                        if (temp_int[i] == star_three[j])
                        {
                            temp_card_int.Add(star_three[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "이은호★★★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < eeh.Length; j++)
                    {
                        if (card_case2[i] == eeh[j])
                        {
                            temp_int.Add(eeh[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_four.Length; j++)
                    {
                        if (temp_int[i] == star_four[j])
                        {
                            temp_card_int.Add(star_four[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;

            case "이은호★★★★★":
                for (int i = 0; i < card_case2.Length; i++)
                {
                    for (int j = 0; j < eeh.Length; j++)
                    {
                        if (card_case2[i] == eeh[j])
                        {
                            temp_int.Add(eeh[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_int.Count; i++)
                {
                    for (int j = 0; j < star_five.Length; j++)
                    {
                        if (temp_int[i] == star_five[j])
                        {
                            temp_card_int.Add(star_five[j]);
                        }
                    }
                }
                for (int i = 0; i < temp_card_int.Count; i++)
                {
                    profile_group[i].GetComponent<Image>().sprite = card_inventory[temp_card_int[i]];
                    Check_Pick_Card();
                    profile_group[i].SetActive(true);
                }
                break;



            // Any key without a case leaves every slot hidden.
            default:
                break;
        }
        // The popup opens even when no slot matched.
        Popup_Profile_Group.SetActive(true);
    }
    


    /// <summary>
    /// Sets defaults and starts the startup chain. The profile picture itself appears only when
    /// Load_DetailC finishes and calls Open_UI_Event.
    /// </summary>
    public void Awake()
    {
        //Inventory Category Setup//
        Set_Star_Index();

        str_category_char = "전체";
        str_category_star = "전체";
        //다운로드 씬-게임씬-가챠씬 구분하기 위함
        PlayerPrefs.SetInt("Loading_check", 0);
        // GameObject.Find needs an active object with exactly this name in the scene, or
        // GetComponent is called on null.
        GameObject.Find("SoundManager_Gotche").GetComponent<SoundManager_Gotcha>().BGM_On();
        // Frees assets left unreferenced, such as sprites from the previous scene instance after a
        // reload.
        Resources.UnloadUnusedAssets();

        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts with card 1's
        // dialogue.
        if (PlayerPrefs.GetInt("char_illu") == 0) {
            PlayerPrefs.SetInt("char_illu", 1);
        }

        

        // The keyed Add calls later in the chain throw on a repeated key, so these collections
        // must start empty.
        temp_card_int.Clear();

        card_main2.Clear();
        card_detail.Clear();
        result_num.Clear();

        card_main.Clear();
        card_tag.Clear();
        card_proceed.Clear();
        card_result_temp.Clear();
        card_proceed_char.Clear();

        // The reveal position, batch counter, rarity flag and tutorial step restart at zero, and
        // the dialogue cycle restarts at its first step.
        card_proceed_temp = 0;
        result_check_count = 0;
        card_check_rare = 0;
        click_check = 0;
        dia_cur_count = 1;

        // ch_info must be filled before any text lookup, so it runs before the card request
        // starts.
        Set_ProfileData();
        StartCoroutine(Check_Cards());

        //현재 기본대사 숫자:

        if (PlayerPrefs.GetInt("dia_count") == 0)
        {
            // A missing dia_count means no card has been picked yet, so two lines, text_1 and
            // text_2, are shown.
            dia_max_count = 2;
            PlayerPrefs.SetInt("dia_count", dia_max_count);
        }

        // First tutorial page. tuto_num then moves from 1 to 2 in Popup_Profile_Group_On and from
        // 2 to 3 in Popup_Profile_Info_On, so each page shows once.
        if (PlayerPrefs.GetInt("tuto_num") == 0)
        {
            Popup_Tuto_Button.SetActive(true);
            Popup_Tuto_Button_Image.GetComponent<Image>().sprite = tuto_images[0];
            PlayerPrefs.SetInt("tuto_num", 1);
        }

        StartCoroutine(Check_Have_Coin());
        if (cur_coin > 50000)
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Loads the inventory tag sprite of every owned card from the tag bundle. Sprites are stored
    /// twice, by load position in card_tag and by card number in card_inventory, and Dictionary.Add
    /// throws on a repeated key, so cardnum must hold distinct numbers. Afterwards the full owned
    /// list is copied into temp_card_int and the detail-art check begins.
    /// </summary>
    IEnumerator Load_Tag_Image(int[] cardnum)
    {
        // Yields one frame at a time until Unity's cache reports ready, before any bundle request
        // is made.
        while (!Caching.ready)
        {
            yield return null;
        }
        UnityWebRequest www = UnityWebRequest.GetAssetBundle(url_cardtag, 0);
        yield return www.SendWebRequest();

        AssetBundle bundles = DownloadHandlerAssetBundle.GetContent(www);
        for (int i = 0; i < cardnum.Length; i++)
        {
            AssetBundleRequest bundle_image = bundles.LoadAssetAsync<Sprite>("TAG_" + cardnum[i]);
            yield return bundle_image;
            card_tag.Add(i, bundle_image.asset as Sprite);

            card_inventory.Add(cardnum[i], bundle_image.asset as Sprite);
        }
        yield return new WaitForSeconds(0.1f);
        // Unload(false) frees the bundle but keeps the sprites already loaded, which the
        // dictionaries still reference.
        bundles.Unload(false);
        www.Dispose();

        // Prefills the slot-to-card list for the unfiltered view before the inventory is first
        // built.
        for (int i = 0; i < all_cards_count; i++) {
            temp_card_int.Add(card_case2[i]);
        }

        StartCoroutine(Check_DetailC());

    }

    /// <summary>
    /// Loads the reveal art for the drawn cards from the main and proceed bundles, by draw
    /// position, then swaps the loading image for the ticket button that starts the reveal. It runs
    /// alongside Load_Result_Image; Random_Card starts both once the batch is complete.
    /// </summary>
    IEnumerator Load_Proceed_Image(List<int> temp, int num)
    {
        while (!Caching.ready)
        {
            yield return null;
        }

        UnityWebRequest www_main = UnityWebRequest.GetAssetBundle(url_cardmain, 0);

        UnityWebRequest www_proceed = UnityWebRequest.GetAssetBundle(url_cardproceed, 0);

        // The two requests run one after the other; the second is sent only when the first
        // completes.
        yield return www_main.SendWebRequest();

        yield return www_proceed.SendWebRequest();


        AssetBundle bundles_main = DownloadHandlerAssetBundle.GetContent(www_main);
        AssetBundle bundles_proceed = DownloadHandlerAssetBundle.GetContent(www_proceed);

        // Loading_check is set to 1 while the reveal art loads and to 4 once it is ready.
        PlayerPrefs.SetInt("Loading_check", 1);

        for (int i = 0; i < temp.Count; i++)
        {
            AssetBundleRequest bundle_image_main = bundles_main.LoadAssetAsync<Sprite>("standing_" + temp[i]);
            yield return bundle_image_main;
            // Key i matches result_num[i], which Card_Proceed_View relies on when it reads key
            // card_proceed_temp.
            card_proceed_char.Add(i, bundle_image_main.asset as Sprite);
        }

        for (int i = 0; i < temp.Count; i++)
        {
            AssetBundleRequest bundle_image_proceed = bundles_proceed.LoadAssetAsync<Sprite>("gatcha_" + temp[i]);
            yield return bundle_image_proceed;
            card_proceed.Add(i, bundle_image_proceed.asset as Sprite);
        }

        yield return new WaitForSeconds(0.3f);

        bundles_main.Unload(false);
        bundles_proceed.Unload(false);
        www_main.Dispose();
        www_proceed.Dispose();

        // Stops the background music before the reveal; Button_Gotcha_Start turns on the draw
        // music.
        GameObject.Find("SoundManager_Gotche").GetComponent<SoundManager_Gotcha>().BGM_Off();
        PlayerPrefs.SetInt("Loading_check", 4);
        Image_Loading.SetActive(false);
        Image_Loading_Ticket_bg.SetActive(true);
        Button_Loading_Ticket.SetActive(true);
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Loads the small tag sprite of each drawn card, keyed by draw position, for the result popup.
    /// </summary>
    IEnumerator Load_Result_Image(List<int> temp)
    {
        while (!Caching.ready)
        {
            yield return null;
        }
        UnityWebRequest www = UnityWebRequest.GetAssetBundle(url_cardtag, 0);
        yield return www.SendWebRequest();

        AssetBundle bundles = DownloadHandlerAssetBundle.GetContent(www);
        for (int i = 0; i < temp.Count; i++)
        {
            AssetBundleRequest bundle_image = bundles.LoadAssetAsync<Sprite>("TAG_" + temp[i]);
            yield return bundle_image;
            card_result_temp.Add(i, bundle_image.asset as Sprite);
        }
        yield return new WaitForSeconds(0.3f);
        bundles.Unload(false);
        www.Dispose();
    }
    /// <summary>
    /// Decides whether the detail and main bundles on disk are current. The version file is
    /// stripped of newlines and split on '/', and its eighth field is compared with the saved
    /// Detail_Version. A saved value of 0 or a higher server value triggers a fresh download;
    /// anything else loads the saved files.
    /// </summary>
    IEnumerator Check_DetailC() {
        string url = "http://game-server.example/secretlove/info/assets_trainee_version.txt";
        UnityWebRequest request = UnityWebRequest.Get(url);
        yield return request.SendWebRequest();
        string[] ret_str1 = request.downloadHandler.text.Replace("\n", string.Empty).Split('/');

        int server_version = int.Parse(ret_str1[7]);
        int saved_version = PlayerPrefs.GetInt("Detail_Version");
        request.Dispose();
        // PlayerPrefs returns 0 for a version never saved, so a first run always downloads.
        if ( saved_version == 0 || server_version > saved_version)
        {
            StartCoroutine(Save_DetailC(server_version));
        }
        else
        {
            StartCoroutine(Load_DetailC());
        }
        
    }

    /// <summary>
    /// Loads the detail and standing art for every owned card from the files Save_DetailC writes,
    /// keyed by card number, then hides the loading image and shows the profile.
    /// </summary>
    IEnumerator Load_DetailC()
    {
        AssetBundle main_bundle = AssetBundle.LoadFromFile(Path.Combine(Application.persistentDataPath + "/", "mainc.unity3d"));
        AssetBundle detail_bundle = AssetBundle.LoadFromFile(Path.Combine(Application.persistentDataPath + "/", "detailc.unity3d"));
        for (int i=0;i< card_case2.Length; i++)
        {
            AssetBundleRequest bundle_image = detail_bundle.LoadAssetAsync<Sprite>("gacha_" + card_case2[i]);
            yield return bundle_image;
            card_detail.Add(card_case2[i], bundle_image.asset as Sprite);
        }

        for (int i = 0; i < card_case2.Length; i++)
        {
            AssetBundleRequest bundle_image2 = main_bundle.LoadAssetAsync<Sprite>("standing_" + card_case2[i]);
            yield return bundle_image2;
            card_main2.Add(card_case2[i], bundle_image2.asset as Sprite);
        }
        // Unload(false) keeps the sprites in card_detail and card_main2 usable after the bundles
        // are released.
        main_bundle.Unload(false);
        detail_bundle.Unload(false);
        Image_Loading.SetActive(false);
        Open_UI_Event();
    }

    /// <summary>
    /// Shows the picked card, or card 1 when pick_card is missing, and opens the inventory when a
    /// previous step asked for it. open_inventory is consumed here, while open_info is left for
    /// Switch_Inventory_Category to clear once it finds the card.
    /// </summary>
    public void Open_UI_Event() {
        if (PlayerPrefs.GetInt("pick_card") == 0)
        {
            Change_Profile(1);
        }
        else {
            Change_Profile(PlayerPrefs.GetInt("pick_card"));
        }

        if (PlayerPrefs.GetInt("open_inventory") == 1)
        {
            PlayerPrefs.SetInt("open_inventory", 0);
            Popup_Profile_Group_On();
        }

        if (PlayerPrefs.GetInt("open_info") == 1)
        {
            Popup_Profile_Group_On();
        }
    }
    

    /// <summary>
    /// Downloads the detail and main bundles as raw bytes and writes them to persistent storage,
    /// replacing any earlier copies. The version number is saved only after both files are written,
    /// so a run that stops partway keeps the old version and downloads again on the next start.
    /// </summary>
    IEnumerator Save_DetailC(int version)
    {
        while (!Caching.ready)
        {
                yield return null;
        }
        UnityWebRequest www = UnityWebRequest.Get(url_carddetail);
        UnityWebRequest www2 = UnityWebRequest.Get(url_cardmain);
        yield return www.SendWebRequest();
        yield return www2.SendWebRequest();
        if (www.isNetworkError || www.isHttpError || www2.isNetworkError || www2.isHttpError)  // keep the saved files and version; the next start tries again
        {
            www.Dispose();
            www2.Dispose();
            StartCoroutine(Load_DetailC());
            yield break;
        }
        FileStream fs = new FileStream(Application.persistentDataPath + "/" + "detailc.unity3d", FileMode.Create);
        FileStream fs2 = new FileStream(Application.persistentDataPath + "/" + "mainc.unity3d", FileMode.Create);
        fs.Write(www.downloadHandler.data, 0, (int)www.downloadedBytes);
        fs.Close();
        fs2.Write(www2.downloadHandler.data, 0, (int)www2.downloadedBytes);
        fs2.Close();
        PlayerPrefs.SetInt("Detail_Version", version);
        Debug.Log("세이브 성공");
        www.Dispose();
        www2.Dispose();
        
        StartCoroutine(Load_DetailC());
    }

    /// <summary>
    /// Ticket button: hides the buttons, shows the ticket image, and starts the reveal through
    /// Delay_Gotcha after 0.8 seconds.
    /// </summary>
    public void Button_Ticket() {
        Button_Ticket_Start.SetActive(false);
        Button_Loading_Ticket.SetActive(false);
        Image_Loading_Ticket.SetActive(true);
        StartCoroutine(Delay_Gotcha());
    }

    IEnumerator Delay_Gotcha() {
        yield return new WaitForSeconds(0.8f);
        Button_Gotcha_Start();
    }
    /// <summary>
    /// Starts the reveal at position card_proceed_temp with the batch size stored by Random_Card;
    /// Rotatestar counts that number down card by card.
    /// </summary>
    public void Button_Gotcha_Start() {
        Image_Loading_Ticket.SetActive(false);
        GameObject.Find("SoundManager_Gotche").GetComponent<SoundManager_Gotcha>().GotchaBGM_On();
        int temp = PlayerPrefs.GetInt("result_count");
        
        StartCoroutine(Card_Proceed_View(card_proceed, card_proceed_char, temp));
    }

    /// <summary>
    /// Skips the rest of the reveal. StopAllCoroutines halts every coroutine on this component,
    /// including any star animation, and timeScale is reset because Rotatestar may have paused the
    /// game at 0.
    /// </summary>
    public void Button_SkipViewCard() {
        StopAllCoroutines();
        Image_gotcha_proceed_bg.SetActive(false);
        button_result.SetActive(false);
        Time.timeScale = 1f;
        Show_Result_Gotcha(result_num, PlayerPrefs.GetInt("result_count"));
    }


    /// <summary>
    /// Among the first temp_card_int.Count slots, shows the pick marker on the slot whose tag
    /// sprite names the card stored in pick_card and hides the marker on all the others.
    /// </summary>
    private void Check_Pick_Card() {
        int_checkpick = PlayerPrefs.GetInt("pick_card");
        for (int i = 0; i< temp_card_int.Count; i++) {
            string name = profile_group[i].GetComponent<Image>().sprite.name.Substring(4);
            if (name == int_checkpick.ToString()) {
                profile_pick[i].SetActive(true);
            } else {
                profile_pick[i].SetActive(false);
            }
        }
    }



    /// <summary>
    /// Fills ch_info with the dialogue and names of each card, keyed by card number. Numbers 10 to
    /// 12, 38, 41 to 43, 47 and 48 are not added, so a lookup for any of them throws.
    /// </summary>
    private void Set_ProfileData()
    {
        Char_Info chw = new Char_Info("최현우", "..넌 오늘 나랑 보충수업이야. 집에 갈 생각하지 마.", "우는 소리 하지마. 안 봐줘.", "지금 안 되는건 당연한거야. 기죽지 말고 연습이나 해.", "연습 좀 했나보네. 제법.", "잘 하고있어. 힘들면 옆에서 도와줄테니까, 기대.", "최현우 <연습복>");
        
        Char_Info mjs = new Char_Info("민지성", "음~ 아직 좀 더 연습해야겠는데?", "힘들면 잠깐 쉴까? 한.. 5분 정도?", "처음은 다들 서툰 법이야. 걱정하지 마.", "항상 열심히 해 줘서 고마워.", "괜찮아, 모두 너가 최선을 다하고 있단 걸 아니까.", "민지성 <연습복>");
        Char_Info eyh = new Char_Info("이영헌", "뭐야! 재방송 없다고 했지?! 빠릿빠릿하게 안 해?", "벌써 지쳤어? 참나.. 10분 만이야.", "나 정도는 되야 다 잘하는거야. 형도 뭐, .. 나쁘지않아.", "형! 성과가 보이는 것 같아요! 하이파이브 할까요!", "형은 열심히 하니까 다 할 수 있어요!", "이영헌 <연습복>");
        Char_Info kjh = new Char_Info("김정현", "형 정말 움직임이 독창적이네요!", "어려워요? 어렵구나..다시 보여줄까요?", "괜찮아요! 찬희형도 해냈으니까 형도 할 수 있어요!", "형! 성과가 보이는 것 같아요! 하이파이브 할까요!", "형은 열심히 하니까 다 할 수 있어요!", "김정현 <연습복>");
        Char_Info ych = new Char_Info("윤찬희", ".. 그 실력으로 아이돌을 하겠다고?", "일어나. 내 발목 잡으면 용서 안 할거니까.", ".. 날 보면서 위안 얻지마. 너 아직 멀었거든?", "이제 좀 볼 만 해졌네.", "지금처럼만 해. 잘하고 있으니까.", "윤찬희 <연습복>");
        Char_Info eeh = new Char_Info("이은호", "뭐야뭐야 방금 춤춘거야? 행위예술이 아니라?", "쉬는건 상관 없지만 나 다시 안 돌아올지도♬", "괜찮아 괜찮아! 무슨 의미든 무대에서 눈에 띄면 된거지!", "오~이제 예술 아니라 춤인데~?", "재밌게 해, 재밌게. 무대는 즐거운 거니까♬", "이은호 <연습복>");

        Char_Info chw3 = new Char_Info("최현우", "내가 연습복 아닌게 그렇게 놀랄 일이야?", "당연한 소릴. 검은 옷 말고도 있어.", "삐약이, 오늘 노란 옷이네.", "보고싶으면 .. 연락해도 괜찮아?", "허튼 생각하지 말고 그냥 옆에 있어. 그럼 돼.", "최현우 <사복>");
        Char_Info mjs3 = new Char_Info("민지성", "그 옷 괜찮으려나..?", "오늘 너무 귀여운데.. 다들 알아차리면 어쩌지..", "네 앞에선 어른스럽고 싶은데, 자꾸 유치해져", "유치한 나도 귀엽게 봐 줄거야?", "고민이 생기면 꼭 말해주기. 알겠지?", "민지성 <사복>");
        Char_Info eyh3 = new Char_Info("이영헌", "형 설마 지금 츄리닝 입어? 음방출근길인데? 미쳤어?!", "으앗! ..귀걸이가 신기하면 말을 해! ..놀랐잖아.", "오늘 좀 귀여운데, 나랑 놀러가려고 입었나?", "형은 내가 맨날 귀엽기만하지?", "두고 봐. 내일은 더 귀여울거다.", "이영헌 <사복>");

        Char_Info chw4 = new Char_Info("최현우", "긴장하지마, 충분히 열심히 준비한 무대니까.", "늘 부르던 노래, 춤인데도 무대 위에선 느낌이 달라.", "네 존재 만으로 얼마나 큰 위안이 되는지, 넌 모르지", "좋아 보여, 무대 위 네 표정", "네 말대로 됐네. 꿈도 이루고, 너도 만나고.", "최현우 <무대복>");
        Char_Info mjs4 = new Char_Info("민지성", "고마워, 함께 해줘서.", "이렇게 무대 위에 서는걸, 늘 꿈꿔왔어.", "미안해 알면서도 너에게 부담을 지워서.", "어때, 무대는 즐거워?", "함께하는 이 순간이 네게도 행복이었으면 좋겠어.", "민지성 <무대복>");
        Char_Info eyh4 = new Char_Info("이영헌", "바보같이 쫄지 마! 저기 다 우리 팬이라구!", "텔레비전에~나만 나왔으면~정말 좋겠네~정말 좋겠네~", "다음 하이라이트는 내가 부를 거니까 두고 봐!", "조명이 날 비추는 순간, 짜릿하지 않아?", "가장 높이 데려다줄 테니까, 내 옆에 딱 붙어있어.", "이영헌 <무대복>");
        Char_Info kjh4 = new Char_Info("김정현", "저 너무 두근두근거려요..! 느껴져요?", "허엉..어쩌죠 떨려서 심장이 입으로 나올 것 같 ..우욱 .. !", "좀 파닥였지만 하나도 안 틀렸어요! 형 무대 체질이네요!", "노래가 끝나고 환호가 들려오는 순간이 너무 좋아요.", "이곳에 서는 게 너무 기뻐요. 제 .. 꿈이에요!", "김정현 <무대복>");
        Char_Info ych4 = new Char_Info("윤찬희", "뻔뻔하게 해. 그런거 잘 하잖아.", "너가 할 수 있는 가장 최선을 보여줘. 아니면 망한다.", "처음엔 뭐 저런게 다 있나 싶었는데. 꽤 하네.", "더 잘하고 싶어. 노래도 ...춤도.", "정상에 서고 싶어. 멤버들이랑, 뭐.. 너도 같이.", "윤찬희 <무대복>");
        Char_Info eeh4 = new Char_Info("이은호", "나보다 열심히 연습했잖아! 쫄지 말라구~!", "나야 뭐, 타고 나길 스타★로 태어났지만~!", "무대에서 이은호보다 튀겠다는 각오로 해야지!", "무대에 선 날 모두가 바라보는, 그 순간을 살고 싶어.", "다같이 있으면 재밌으니까, 오래오래 같이 하자구!", "이은호 <무대복>");

        Char_Info chw5 = new Char_Info("최현우", "이은호, 무대 소품가지고 장난치지마라.", "..진짜 마술을 해야하는 줄 알고 긴장했어", "뭐 .. 마술처럼 바닥이 부서지긴 하더라.", "긴장 늦추지 마. 그러다 다친다.", "..바보야? 자기 지팡이에 맞게. 어디 봐봐.", "최현우 <매지션>");
        Char_Info mjs5 = new Char_Info("민지성", "으음.. 우리 애들은 너무 기운이 넘쳐서 큰일이네..", "하하 목에 리본 해두니까 너무 귀엽다.", "안 다치게 조심하고, 오늘 무대도 화이팅!", "너는 나에겐 꼭 마법 같아.", "보기만 해도 기분 좋아지는 마법.", "민지성 <매지션>");
        Char_Info eyh5 = new Char_Info("이영현", "눈 깜빡할 사이 반하는 마법을 보여줄게!", "1,2,3 .. 짠 예쁜 영헌이 꽃~!!", "정색하는 척 하지마, 광대 완전 웃고 있거든?", "아이돌이라면 이정도는 뻔뻔하게 해야지!", "형이 한 번 해보던가! .. 아냐! 하지마! 둘이 있을 때 해줘!", "이영헌 <매지션>");
        Char_Info kjh5 = new Char_Info("김정현", "이렇게 그냥 돌리면되는데.. 어라? 왜 형은 안되지 ..?", "새로운 컨셉의 무대는 늘 즐거운 것 같아요!", "헉 .. 어쩌죠.. 이거 우리가 변상해야하나..?", "똑같은 옷인데 형이 입으니까 되게 귀엽네요!", "어려우면 오늘 같이 연습해요! 아자!", "김정현 <매지션>");
        Char_Info ych5 = new Char_Info("윤찬희", "..너는 잘 돼? 나만 안 되는거 아니지?", "저 놈들은 왜 저렇게 펄펄 날아다니는 걸까..?", "..그냥 춰도 힘든데 지팡이까지 돌리라니 무리야..", ".. 너만 남을 줄 알았는데. ..가르쳐 줄 사람도 필요하구나", "누가 둘이 하고싶대? 이은호가 시끄러워서 한 말이야.", "윤찬희 <매지션>");
        Char_Info eeh5 = new Char_Info("이은호", "존재 자체가 매지컬한 나를 위한 무대잖아★", "이번 무대의상은 맘에 안들지만 ... 갑갑하다구!", "우리 연습실 바닥 뭔가 문제 있는거아냐?!", "마술사잖아! 좀 더 뻔뻔하고 자신만만하게 웃어봐!", "그래, 지금 예쁘네. 그렇게.", "이은호 <매지션>");

        Char_Info chw6 = new Char_Info("최현우", "겨울에 태어나면 추위를 안 탄다니 누가 그래?", "하하 이 호빵 봐. 너랑 똑같이 생겼다.", "눈 맞으면서 뛰어다니는게 완전 강아지네.", "손 시려? 줘 봐. .. 장갑이라도 끼고 나오지 뭐야 이게.", "많이 추우면 이리와서 안겨. 떨고 있지 말고.", "최현우 <겨울>");
        Char_Info mjs6 = new Char_Info("민지성", "아하하, 우리 둘 다 코가 빨개졌네", "손이 다 얼었네.. 자, 이렇게 손 잡고 있으면 따듯하지?", "같이 있어서 그런걸까, 겨울도 포근한 것 같아", "너무해~. 나만 그렇게 느낀거야?", "진짜 따뜻한 곳으로 모실게요, 가시죠 우리 애기님.", "민지성 <겨울>");
        Char_Info eyh6 = new Char_Info("이영현", "아 우리 회사는 단체복 안 맞춰?! 우리 형 얼어죽겠네!", "난 안 춥거든? 이정도는 완전 껌이거든? .. 엣취!!", "야, 김정현 이게 나라고? 형보다 작잖아!! 다시 해!!", "형이 손 잡아주면 안 추울 것 같은데~안 잡아주나~?", "안되겠다! 나 안아줘! 아 빨리이~!!", "이영헌 <겨울>");
        Char_Info kjh6 = new Char_Info("김정현", "여름보다는 겨울이 더 좋지 않아요? 눈싸움도 하고!", "짠! 레오니드 눈사람! 이거는 형이에요! 귀엽죠!", "앗 차가! 눈싸움 하자는거에요? 안 봐줄거에요!", "형 이리와요, 머리 털어줄게요.", "앞으로도 매년 같이 눈을 볼 수 있겠죠?", "김정현 <겨울>");
        Char_Info ych6 = new Char_Info("윤찬희", "..얼어죽겠네, 이게 사람 사는 날씨야?", "이리 와서 바람 좀 막아봐. 죽을 것 같아.", "좀 더 붙어. ..팔짱이라도 끼던가.", "아, 니 팔에 끼라는 소리가 아니라.. 하, 됐어.", "이렇게, 하라고. 앞으로 추우면 알아서 붙어.", "윤찬희 <겨울>");
        Char_Info eeh6 = new Char_Info("이은호", "얼어죽어도 크롭티 명예회장 이은호입니다", "오늘부로 사퇴하겠습니다.", "히잉~ 아쉬워도 은호의 섹시한 바디는 날이 풀리면 봐!", "눈 온다! 내가 또 눈 오는 날 기가막히게 사진을 잘 찍지!", "자, 같이 찍자! 하나, 둘, 셋! 쪽!♥", "이은호 <겨울>");

        Char_Info chw7 = new Char_Info("최현우", "뭐 해. 길 막고 서서.", "이것도 못 들어? 줘. 옮겨줄테니까.", "..의외라는 듯이 쳐다보지 마. 답답해서 해주는 거니까.", "넋 놓고 다니다 넘어지..! ..그럴 줄 알았다. 봐봐, 다쳤어?", "넌 눈을 떼놓기가 힘들게 하네. 삐약삐약거려서.", "최현우 <교복>");
        Char_Info mjs7 = new Char_Info("민지성", "안녕? 신입생이니?", "전학생? 아- 귀여워서 1학년인 줄 알았어. 미안.", "심부름 중? 마침 같은 길이니 좀 도와줘도 될까?", "우리 학교 옥상, 전망이 꽤 좋거든. 같이 올라 가볼래?", "기분 좋다. 그치? 또 오고싶으면 말해.", "민지성 <교복>");
        Char_Info eyh7 = new Char_Info("이영현", "뭐야 넌, 좀 귀엽게 생겼다?", "2학년이라고? 뭐야..존댓말 해야 해?", "원래 귀여운 애가 귀여운 거 하면 어울려. 자, 형도 해봐.", "이 험한 세상 어떻게 살려고 사람이 이렇게 맹해!!", "누가 형 건드리면 말해, 내가 가서 다 물어버릴테니까.", "이영헌 <교복>");
        Char_Info kjh7 = new Char_Info("김정현", "안녕! 친구없어? 너는 왜 혼자 있어?", "헉 2학년이라구요? 죄송해요...동갑인줄 알았어요..", "저번엔 제가 실수를 해서..사죄의 선물이에요!", "매점에 진짜 맛있는게 새로 생겼대요! 같이 가봐요!", "제가 안 귀찮으시면.. 매일 놀러와도 되요?", "김정현 <교복>");
        Char_Info ych7 = new Char_Info("윤찬희", "..안녕. 난 윤찬희.. ", "잘 때는.. 방해하지 마.", "너도 노래하는 거 좋아해?", "그냥, ..내 노래를 좋아해주던 애가 있었어.", "난 좋아. 네 노래.", "윤찬희 <교복>");
        Char_Info eeh7 = new Char_Info("이은호", "안녕 친구! 와우! 전학생? 어디서 왔어?", "이 학교의 명물은 나야. 이은호를 알면 게임 끝이지!", "휴, 이건 진짜 나만 아는 곳인데 너도 데려가줄게.", "어? 야자시간에 이런데 와도 되냐고? 너도 이제 공범☆", "비밀로 해주면 다음에 또 떡볶이 사줄테니까, 알겠지?", "이은호 <교복>");

        Char_Info chw8 = new Char_Info("최현우", "? 뭐야, 너 였어?", "아침부터 무슨 일일까, 삐약이 후배. ", "내가 너랑 왜 꽃놀이를.. 아, 그래그래 가자 가.", "그냥 학교 산책로가 더 낫겠는데 뭘 굳이 여기까지.", "..데이트..라고 이거?", "최현우 <꽃놀이>");
        Char_Info mjs8 = new Char_Info("이영헌", "밥 먹었어? 뭐야, 왜 그딴 걸 먹고 있어?", "도시락 나눠줄테니까 같이 먹자. 나와!", "혼자 먹는 밥은 재미없잖아.", "내일부터는 2인분 챙겨야겠다", "또 같이 먹어줄거지? 난 가져올거니까 알아서 해.", "이영헌 <교복>");
        Char_Info eyh8 = new Char_Info("김정현", "오늘 날씨도 좋은데, 밖에서 같이 밥먹을래요?", "짠~ 형 몫까지 사왔어요! 맛있겠죠!", "자, 누나 아~!", "왜 아무리 잘 먹여도 누나는 근육이 안 붙죠?", "이거 봐요 손목이 한 손에 잡히잖아요.", "김정현 <교복>");
        Char_Info kjh8 = new Char_Info("민지성", "아, 여기 잠깐만.. 머리에 꽃잎이 붙어있었어.", "벌써 꽃이 지고있나보네. 아쉽다.", "더 늦기전에 같이 보러갈까?", "자, 너거는 핫쵸코로 사왔어. 밤에는 아직 춥네.", "내년에도 같이 보러오자. 꼭.", "민지성 <꽃놀이>");
        Char_Info ych8 = new Char_Info("이영헌", "대충 17살로 보이는데, 그냥 1학년 하면 안돼?", "웃지마! 나는 나름 진지하다구.", "아쉬운건 나 혼자지.. 됐어. 흥이다.", "같이 있으면 즐거우니까, 헤어지기 싫은게 당연하잖아", "기다려 줘. 내가 알아서 따라갈테니까.", "이영헌 <교복>");
        Char_Info eeh8 = new Char_Info("김정현", "네에? 친구가 없냐니 저 그렇게 보여요..?", "친구들도 좋지만.. 형이랑 더 있고 싶어요.", "형이 한 학년 유급할 방법은 없을까요", "같은 반이면 맨날 같이있을텐데 .. 헤어지기 싫어요", "형이 졸업하면 끝일까요? .. 그런건 싫어요", "김정현 <교복>");

        Char_Info chw9 = new Char_Info("최현우", "거기 2학년, 공 좀 넘겨줘.", "뭐야 삐약이였냐. 거기 공 좀 차 봐.", "..너 지금 일부러 얼굴로 찼지?", "농담이야 됐어. 가서 친구들이랑 놀아.", "미안하면 이따 매점으로 오던가. 간다.", "최현우 <체육복>");
        Char_Info mjs9 = new Char_Info("민지성", "어라, 여기서 또 만나네. 너희도 체육?", "교복도 귀여웠는데 체육복도 잘 어울린다.", "수업 잘 들어, 화이팅!", "응? 뜀틀에 걸린거? 아냐아냐 못 봤어.", "(못 봤다고 해줘야겠지..)", "민지성 <체육복>");
        Char_Info eyh9 = new Char_Info("이영헌", "오늘 김정현네랑 축구시합하는데, 보러 올래?", "하, 김정현 그거 키만 크지 축구는 내가 더 잘해!", "나 응원해줘야 해, 알았지?", "골 넣으면 소원 들어주라!", "으음~!! 한 골 당 뽀뽀 한 번?", "이영헌 <체육복>");
        Char_Info kjh9 = new Char_Info("김정현", "체력장 결과 어떻게 나왔어요?", "50m 를 11초..? 그거 걷기 아니에요?", "저랑 같이 주말에 운동해요!", "운동이..싫어요..?? 저랑 같이 하는 건데도..?", "농담 .. 아닌 것 같았는데..", "김정현 <체육복>");
        Char_Info ych9 = new Char_Info("윤찬희", "그만 자고 일어나지. 체육수업이라 이동해야 해.", "문 잠그게 빨리 나와.", "체육복 두고왔어? 바보냐, 미리 빌렸어야지.", "야, 이은호 체육복 내놔. 넌 내거 입어.", "가자, 늦기 전에.", "윤찬희 <체육복>");
        Char_Info eeh9 = new Char_Info("이은호", "하, 내가 키가 10cm만 더 컸으면 농구계 판도가 바뀐다.", "10cm면 한참 커야하는거 아니냐고? 완전 상처..", "농구공은 무거워서 그렇게 던지다가 팔 다친다~", "자, 팔은 이렇게 하고..그래, 그대로 슛!", "잘했어! 수업료는 뽀뽀 한 ㅂ.. 야야, 날로 먹기야~?? ", "이은호 <체육복>");

        Char_Info chw10 = new Char_Info("최현우", "뭘 열심히 보고있어, .. 뭐야 내 사진?", "흐응.. 취향이 확고하네.", "향 잘 어울린다. 하나 달라고 할까.", "딱 너 같은 향이야, 마음이 편해지는 그런 향.", "너 또 얼굴 빨개졌는데 무슨 생각한거야 삐약이.", "최현우 <향수>");
        Char_Info mjs10 = new Char_Info("최현우", "거기 수건 좀 줘.", "얼굴이 빨간데, 열 있는거 아냐?", "..너 시선이 묘하게 아래다.", "이런거 좋아하는 줄 알았으면 좀 보여줄걸 그랬나?", "아야, 농담이니까 때리지마. 촬영가야해.", "최현우 <향수>");
        Char_Info eyh10 = new Char_Info("민지성", "다같이 셔츠입고있으니까 가족사진 느낌나지 않아?", "언제 다같이 사진이나 한 번 찍으러 다녀와볼까?", "다들 한 성격하니까 엄청 다퉜었는데 신기하다. 그렇지?", "..물론 아직 시끌벅적하지만..앗! 은호야!!", "분명 너가 우리와 함께하게 된 영향이 있을거야.", "민지성 <향수>");
        Char_Info kjh10 = new Char_Info("이영헌", "뭐야 꽃은 어디서 났어.", "어울려? 내가 좀 백합같은 청초한 이미지긴 하지!", "웃을 일이 아냐! 데뷔이래 최대 노출이라구!", "현우형 봤어? 완전 목욕을 했던데, 나도 물 좀 뿌릴까?", "아..역시 너무 야해? 그래 위험하니까 참아야겠다.", "이영헌 <향수>");
        Char_Info ych10 = new Char_Info("이영헌", "어떡해, 너무 야한거 아냐?", "응? 형 말고. 나", "체육복 두고왔어? 바보냐, 미리 빌렸어야지.", "야, 이은호 체육복 내놔. 넌 내거 입어.", "가자, 늦기 전에.", "윤찬희 <향수>");
        Char_Info eeh10 = new Char_Info("김정현", "티셔츠가..좀..끼는 것 같은데", "힝..말씀 드렸는데 지금 사이즈가 맞대요.", "평소엔 잘 안 뿌리는데 향 어때요? 잘 어울려요?", "나무향이요? 어 저 평소에 아무것도 안 뿌리는데!", "헤헤, 저도 형이 좋아요!", "김정현 <향수>");
        Char_Info chw11 = new Char_Info("윤찬희", "..새삼스럽게 갑자기 무슨 소리야.", "너도, .. 나쁘지 않아.", "난 너랑 찍는다니까 더 긴장되는데.", "우리 둘 다 좀 바보같다.", "화보 빨리 나왔으면 좋겠다.", "윤찬희 <향수>");
        Char_Info mjs11 = new Char_Info("윤찬희", "뭘 새삼스럽게 긴장 중이야. 화보 처음도 아니고.", "그래 뭐.. 어른스러운 컨셉이랑 안 어울리긴 하지.", "너는 좀 더 .. 저기 막내들이랑 있어야 할 것 같은데.", "그래 그렇게 화내는 모습도 그렇고.", "귀여우면 된거지, 어른은 천천히 되도 돼. ", "윤찬희 <향수>");
        Char_Info eyh11 = new Char_Info("이은호", "흥~ 지금이야 웃고 있어도 조금 있으면 넋이 나갈걸!", "은호의 치명적인 매력 준비 끝!", "내가 말 했지? 반할 거라고.", "곤란하네~ 완전 넋을 잃었네!", "자, 쪽! 정신 차릴 시간이에요 왕자님.", "이은호 <향수>");
        Char_Info kjh11 = new Char_Info("이은호", "치명적인 나의 매력을 뽐낼 시간인가.", "입 다물고 있으면, 이라니 너무해!", "다른 화보 보면 찐하게 립스틱 자국도 남기던데!", "이리 와 봐, 여기다가 하나 찍어봐!", "으아악 지성이 형 말구요!! ", "이은호 <향수>");


        // The keys are card numbers, the same numbers used in the tag, standing and detail sprite
        // names.
        ch_info.Add(1, chw);
        ch_info.Add(2, mjs);
        ch_info.Add(3, eyh);
        ch_info.Add(4, kjh);
        ch_info.Add(5, ych);
        ch_info.Add(6, eeh);

        ch_info.Add(7, chw3);
        ch_info.Add(8, mjs3);
        ch_info.Add(9, eyh3);

        ch_info.Add(13, chw4);
        ch_info.Add(14, mjs4);
        ch_info.Add(15, eyh4);
        ch_info.Add(16, kjh4);
        ch_info.Add(17, ych4);
        ch_info.Add(18, eeh4);

        ch_info.Add(19, chw5);
        ch_info.Add(20, mjs5);
        ch_info.Add(21, eyh5);
        ch_info.Add(22, kjh5);
        ch_info.Add(23, ych5);
        ch_info.Add(24, eeh5);

        ch_info.Add(25, chw6);
        ch_info.Add(26, mjs6);
        ch_info.Add(27, eyh6);
        ch_info.Add(28, kjh6);
        ch_info.Add(29, ych6);
        ch_info.Add(30, eeh6);

        ch_info.Add(31, chw7);
        ch_info.Add(32, mjs7);
        ch_info.Add(33, eyh7);
        ch_info.Add(34, kjh7);
        ch_info.Add(35, ych7);
        ch_info.Add(36, eeh7);

        ch_info.Add(37, chw8);
        ch_info.Add(39, mjs8);
        ch_info.Add(40, eyh8);
        ch_info.Add(44, kjh8);
        ch_info.Add(45, ych8);
        ch_info.Add(46, eeh8);

        ch_info.Add(49, chw9);
        ch_info.Add(50, mjs9);
        ch_info.Add(51, eyh9);
        ch_info.Add(52, kjh9);
        ch_info.Add(53, ych9);
        ch_info.Add(54, eeh9);

        ch_info.Add(55, chw10);
        ch_info.Add(56, mjs10);
        ch_info.Add(57, eyh10);
        ch_info.Add(58, kjh10);
        ch_info.Add(59, ych10);
        ch_info.Add(60, eeh10);

        ch_info.Add(61, chw11);
        ch_info.Add(62, mjs11);
        ch_info.Add(63, eyh11);
        ch_info.Add(64, kjh11);
    }

    /// <summary>
    /// Grants cards 1 to 6 to a player whose card list came back short, then asks for the list
    /// again.
    /// </summary>
    IEnumerator free_card()
    {
        int[] cardnum = {1,2,3,4,5,6 };
        for (int i = 0; i < cardnum.Length; i++)
        {
            // Each grant waits for the previous request to finish before the next is sent.
            UnityWebRequest www = UnityWebRequest.Get("http://game-server.example/_API/set_card?service=" + GameRootInfo.Service + "&uid=" + UIDManager.GetCUID() + "&card="+cardnum[i]+"&cnt=1");
            yield return www.SendWebRequest();
            www.Dispose();
        }
        StartCoroutine(Check_Cards());
    }

    /// <summary>
    /// Fetches the owned-card list. A reply shorter than 13 characters is treated as a player with
    /// no cards and leads to free_card; otherwise the reply is parsed into card_case2, which starts
    /// the sprite loading.
    /// </summary>
    IEnumerator Check_Cards()
    {
        UnityWebRequest www = UnityWebRequest.Get("http://game-server.example/_API/all_card?service=" + GameRootInfo.Service + "&uid=" + UIDManager.GetCUID());
        yield return www.SendWebRequest();
        string allcardtext = www.downloadHandler.text;
        bool failed = www.isNetworkError || www.isHttpError;
        www.Dispose();
        if (failed) yield break;                                // a failed list is no new player: grant nothing

        if (allcardtext.Length < 13)
        {
            StartCoroutine(free_card());
        }
        else
        {
            Parse_Cards_Count(allcardtext);
            Parse_Cards_Value(allcardtext);
            Parse_Card_Case();
        }

    }

    //{"status":0,"cards":["1","7","13","19"],"count":4,"check":"OK"}
    private void Parse_Cards_Count( string parsestr)
    {
        // Walks every character and keeps the index of the last 'a'; the count is then read from
        // index 9 up to three characters before that 'a'. For a reply laid out as
        // {"count":4,"cards":["1"]}, index 9 is '4' and the last 'a' is at 13, so the substring is
        // (9, 1) and the count is 4. Any other layout of these positions makes int.Parse throw or
        // read the wrong digits.
        List<string> str_array = new List<string>();
        for (int i = 0; i < parsestr.Length; i++)
        {
            str_array.Add(parsestr[i].ToString());
            if (str_array[i] == "a")
            {
                parse_int = i - 3;
            }
        }

        all_cards_count = int.Parse(parsestr.Substring(9, parse_int - 9));
    }





    /// <summary>
    /// Takes the text between the first '[' and the first ']'. For ["1","7","13"] that is
    /// "1","7","13", which Parse_Value turns into 1,7,13.
    /// </summary>
    private void Parse_Cards_Value(string parsestr)
    {
        int start_index = parsestr.IndexOf("[");
        int end_index = parsestr.IndexOf("]");

        string ret_str = parsestr.Substring(start_index + 1, end_index - start_index - 1);
        Parse_Value(ret_str);
    }

    /// <summary>
    /// Drops every double quote, appends what is left to parse_cards_gnum and returns that field.
    /// </summary>
    private string Parse_Value(string str)
    {
        List<string> temp = new List<string>();

        for (int i = 0; i < str.Length; i++)
        {
            temp.Add(str[i].ToString());

            if (temp[i] == "\"")
            {
                temp[i] = string.Empty;
            }
        }

        for (int i = 0; i < temp.Count; i++)
        {
            parse_cards_gnum = parse_cards_gnum + temp[i];
        }

        return parse_cards_gnum;
    }

    /// <summary>
    /// Splits the cleaned list on commas into card_case2, so 1,7,13 becomes {1, 7, 13}, then starts
    /// the tag loader. An empty item between commas makes int.Parse throw.
    /// </summary>
    private void Parse_Card_Case()
    {
        card_case = parse_cards_gnum.Split(',');
        card_case2 = new int[card_case.Length];

        for (int i = 0; i < card_case.Length; i++)
        {
            card_case2[i] = int.Parse(card_case[i]);
        }
        PlayerPrefs.SetInt("Loading_check", 1);

        StartCoroutine(Load_Tag_Image(card_case2));
    }


    /// <summary>
    /// Cycles the profile dialogue. Each click moves one line forward while dia_count allows it and
    /// otherwise returns to text_1. With dia_count 3 the clicks show text_2, text_3, text_1, text_2
    /// and so on; with the default of 2 they alternate between text_2 and text_1.
    /// </summary>
    public void Click_dialogue()
    {

        if (dia_cur_count == 1)
        {
            text_dialogue.text = ch_info[PlayerPrefs.GetInt("char_illu")].text_2;
            dia_cur_count++;
        } else if (dia_cur_count == 2 && PlayerPrefs.GetInt("dia_count") >=3)
        {
            text_dialogue.text = ch_info[PlayerPrefs.GetInt("char_illu")].text_3;
            dia_cur_count++;        
        }
        else if (dia_cur_count == 3 && PlayerPrefs.GetInt("dia_count") >= 4)
        {
            text_dialogue.text = ch_info[PlayerPrefs.GetInt("char_illu")].text_4;
            dia_cur_count++;
        }
        else if (dia_cur_count == 4 && PlayerPrefs.GetInt("dia_count") >= 5)
        {
            text_dialogue.text = ch_info[PlayerPrefs.GetInt("char_illu")].text_5;
            dia_cur_count++;
        } else
        {
            // Resetting to 0 and then incrementing leaves the cycle at 1, so the next click shows
            // text_2.
            dia_cur_count = 0;          
            text_dialogue.text = ch_info[PlayerPrefs.GetInt("char_illu")].text_1;
            dia_cur_count++;
        }

    }

    /// <summary>
    /// Opens the inventory with the current filters and shows the second tutorial page the first
    /// time.
    /// </summary>
    public void Popup_Profile_Group_On()
    {
        if (PlayerPrefs.GetInt("tuto_num") == 1)
        {
            Popup_Tuto_Button.SetActive(true);
            Popup_Tuto_Button_Image.GetComponent<Image>().sprite = tuto_images[1];
            PlayerPrefs.SetInt("tuto_num", 2);
        }
        Switch_Inventory_Category(str_category_char+str_category_star);
       
    }

    public void Popup_Profile_Group_Off()
    {
        Popup_Profile_Group.SetActive(false);
    }

    /// <summary>
    /// num is a slot index; the card number comes from temp_card_int, and Card_CaseCount fetches
    /// its copy count for Popup_Select_Confirm.
    /// </summary>
    public void Popup_SelectChar(int num)
    {
        //DB card list
        char_num = temp_card_int[num];
        Popup_Profile_Confirm.SetActive(true);
        Card_CaseCount(char_num);

    }

    /// <summary>
    /// Makes the selected card the profile. The dialogue limit is copies / 10 + 2, so 25 copies
    /// give 4 lines. char_illu is written first because Change_Profile reads the name and dialogue
    /// from it, and pick_card is written before Check_Pick_Card so the marker moves.
    /// </summary>
    public void Popup_Select_Confirm() {
        PlayerPrefs.SetInt("char_illu", char_num);
        dia_max_count = card_case_count / 10 + 2;
        PlayerPrefs.SetInt("dia_count", dia_max_count);
        Change_Profile(char_num);
        PlayerPrefs.SetInt("pick_card", char_num);
        Check_Pick_Card();
        Popup_Profile_Confirm.SetActive(false);
    }

    /// <summary>
    /// Sets the profile picture from card_main2[num] but the name and first line from
    /// ch_info[char_illu], so callers must keep char_illu and num in step. card_main2 must already
    /// be loaded by Load_DetailC.
    /// </summary>
    public void Change_Profile(int num)
    {

        GameObject.Find("Image_Char").GetComponent<Image>().sprite = card_main2[num];
        text_name.text = ch_info[PlayerPrefs.GetInt("char_illu")].char_name;
        text_dialogue.text = ch_info[PlayerPrefs.GetInt("char_illu")].text_1;
    }

    public void Popup_Select_Cancel()
    {
        Popup_Profile_Confirm.SetActive(false);
    }

    /// <summary>
    /// Opens the info panel for slot num. The card number comes from temp_card_int, the story
    /// button appears only for i_check_story cards, and detail_num is stored for
    /// Click_Detail_Card_On and the open_info check in Switch_Inventory_Category. The dialogue
    /// locks are set later, when Check_GetCard's reply arrives.
    /// </summary>
    public void Popup_Profile_Info_On(int num)
    {
        Button_Cstory.SetActive(false);
        if (PlayerPrefs.GetInt("tuto_num") == 2)
        {
            Popup_Tuto_Button.SetActive(true);
            Popup_Tuto_Button_Image.GetComponent<Image>().sprite = tuto_images[2];
            PlayerPrefs.SetInt("tuto_num", 3);
        }
        Popup_Profile_Info.SetActive(true);

        int num2 = temp_card_int[num];
        for (int i = 0; i < i_check_story.Length; i++) {
            if (num2 == i_check_story[i]) {
                Button_Cstory.SetActive(true);
            }
        }
        
        PlayerPrefs.SetInt("detail_num", num2);
        PlayerPrefs.SetInt("Card_Detail", num2);
        // The standing art comes from card_main2, so the panel needs Load_DetailC to have
        // finished.
        GameObject.Find("Image_info_char").GetComponent<Image>().sprite = card_main2[num2];
        text_info_name.text = ch_info[num2].card_name;

        Card_CaseCount(num2);
    }

    /// <summary>
    /// Starts the copy-count request; the result arrives later through Parse_Card_CaseCount.
    /// </summary>
    private void Card_CaseCount(int num) {
        StartCoroutine(Check_GetCard(num));
    }

    /// <summary>
    /// Reads the number inside the first brackets, skipping one character after '[' and one before
    /// ']'; for ["12"] it takes 12.
    /// </summary>
    private void Parse_Card_CaseCount(string getcard, int cardnum) {
        int start = getcard.IndexOf("[");
        int end = getcard.IndexOf("]");
        string ret = getcard.Substring(start + 2, end - start - 3);
        card_case_count = int.Parse(ret);
        Card_Level_Case(card_case_count , cardnum);
    }
    /// <summary>
    /// Unlocks dialogue lines and sets the level text from the copy count. Up to 30 copies unlock
    /// count / 10 + 2 lines, and above that all five. For example, 17 copies unlock 3 lines and
    /// show Lv.2 with 7/10, while counts of 30 and above show Lv.Max with the total.
    /// </summary>
    private void Card_Level_Case(int count , int cardnum)
    {
        int count_case1;

        if (count <= 30)
        {
            count_case1 = (count / 10) + 2;
        }
        else
        {
            count_case1 = 5;
        }

        // Covers below count_case1 are hidden and the rest are shown, so exactly count_case1 of
        // the five lines can be read.
        for (int i = 0; i < count_case1; i++) {
            Profile_Info_Text_Lock[i].SetActive(false);
        }

        for (int i = count_case1; i < 5; i++) {
            Profile_Info_Text_Lock[i].SetActive(true);
        }

        Set_Info_Text(cardnum);

        // Progress inside the current level: the remainder after dividing by ten.
        int remnum = count % 10;

        if (count > 0 && count < 10)
        {
            text_LV.text = "Lv.1";
            text_pnum.text = remnum + "/10";
        }
        else if (count >= 10 && count < 20)
        {
            text_LV.text = "Lv.2";
            text_pnum.text = remnum + "/10";
        }
        else if (count >= 20 && count < 30)
        {
            text_LV.text = "Lv.3";
            text_pnum.text = remnum + "/10";
        } else {
            text_LV.text = "Lv.Max";
            text_pnum.text = "총카드 개수 : " + count;
        }
    }

    /// <summary>
    /// Asks the server how many copies of card_num the player owns and passes the raw reply on
    /// together with the card number.
    /// </summary>
    IEnumerator Check_GetCard(int card_num)
    {
        UnityWebRequest www = UnityWebRequest.Get("http://game-server.example/_API/get_card?service=" + GameRootInfo.Service + "&uid=" + UIDManager.GetCUID() + "&card=" + card_num);
        yield return www.SendWebRequest();
        string get_card = www.downloadHandler.text;
        www.Dispose();
        Parse_Card_CaseCount(get_card , card_num);

    }
    /// <summary>
    /// Writes text_1 to text_5 of card num into the five info lines; the switch maps each index to
    /// the matching field.
    /// </summary>
    public void Set_Info_Text(int num)
    {
        for (int i = 0; i < Profile_Info_Text.Length; i++)
        {
            switch (i)
            {
                case 0:
                    Profile_Info_Text[i].GetComponent<Text>().text = ch_info[num].text_1;
                    break;
                case 1:
                    Profile_Info_Text[i].GetComponent<Text>().text = ch_info[num].text_2;
                    break;
                case 2:
                    Profile_Info_Text[i].GetComponent<Text>().text = ch_info[num].text_3;
                    break;
                case 3:
                    Profile_Info_Text[i].GetComponent<Text>().text = ch_info[num].text_4;
                    break;
                case 4:
                    Profile_Info_Text[i].GetComponent<Text>().text = ch_info[num].text_5;
                    break;
            }
        }
    }
    /// <summary>
    /// Normal draw. count must be 1 or 10, and each of the count rolls picks a pool by a number
    /// from 1 to 10000, because the int form of Random.Range excludes its maximum. For example, a
    /// roll of 9350 falls in 9001 to 9600 and draws from card_leo_b. Any other count quits the
    /// application.
    /// </summary>
    public void Luck_Nomal_Check(int count)
    {
        if (count == 1 || count == 10)
        {
            for (int i = 0; i < count; i++)
            {
                int luckys = Random.Range(1, 10001);
                if (luckys > 0 && luckys <= 6000)
                {
                    Random_Card(card_leo_d, count);
                }
                else if (luckys > 6000 && luckys <= 9000)
                {
                    Random_Card(card_leo_c, count);
                }
                else if (luckys > 9000 && luckys <= 9600)
                {
                    Random_Card(card_leo_b, count);
                }else {
                    Random_Card(card_leo_a, count);
                }
            }
        }
        else
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Event draw with five pools covering 1 to 5400, 5401 to 7400, 7401 to 8900, 8901 to 9900 and
    /// 9901 to 10000; a roll of 9950, for example, draws from card_event_five_s4.
    /// </summary>
    public void Luck_Event_Check(int count)
    {
        if (count == 1 || count == 10)
        {
            for (int i = 0; i < count; i++)
            {
                int luckys = Random.Range(1, 10001);
                if (luckys > 0 && luckys <= 5400)
                {
                    Random_Card(card_event_one_s4, count);
                }
                else if (luckys > 5400 && luckys <= 7400)
                {
                    Random_Card(card_event_two_s4, count);
                }
                else if (luckys > 7400 && luckys <= 8900)
                {
                    Random_Card(card_event_three_s4, count);
                }
                else if (luckys > 8900 && luckys <= 9900)
                {
                    Random_Card(card_event_four_s4, count);
                }
                else
                {
                    Random_Card(card_event_five_s4, count);
                }
            }
        }
        else
        {
            Application.Quit();
        }
    }
    /// <summary>
    /// Picks one card uniformly from the pool, records it and tells the server to add it. When the
    /// batch counter reaches the batch size of 1 or 10, the size is saved as result_count and both
    /// sprite loaders start with the full result list.
    /// </summary>
    public void Random_Card(int[] dex, int count)
    {
        // The int form of Random.Range(0, Length) excludes Length, so every index of the pool can
        // be chosen and none past its end.
        int last_card = dex[Random.Range(0, dex.Length)];
        result_num.Add(last_card);
        StartCoroutine(Set_MyCard(last_card));
        result_check_count++;
        if (count == 1 && result_check_count == 1)
        {
            PlayerPrefs.SetInt("result_count", result_check_count);
            StartCoroutine(Load_Result_Image(result_num));
            StartCoroutine(Load_Proceed_Image(result_num, count));
        }
        else if (count == 10 && result_check_count == 10)
        {
            PlayerPrefs.SetInt("result_count", result_check_count);
            StartCoroutine(Load_Result_Image(result_num));
            StartCoroutine(Load_Proceed_Image(result_num, count));
        }

    }

    /// <summary>
    /// Fills the result slots from card_result_temp by draw position, reveals them one by one, and
    /// sets open_inventory so the inventory opens after the reload that Popup_resultOff performs.
    /// result_check_count is reset so the next batch counts from zero.
    /// </summary>
    public void Show_Result_Gotcha(List<int> temp, int num)
    {
        Popup_Gotcha_Result.SetActive(true);
        result_check_count = 0;
        for (int i = 0; i < num; i++)
        {
            gotcha_result[i].GetComponent<Image>().sprite = card_result_temp[i];
        }

        StartCoroutine(Onebyone_Card(num));

        PlayerPrefs.SetInt("open_inventory", 1);
    }


    /// <summary>
    /// Shows the result slots in draw order, 0.07 seconds apart, so ten cards take about 0.7
    /// seconds.
    /// </summary>
    IEnumerator Onebyone_Card(int num)
    {
        for (int i = 0; i < num; i++)
        {
            gotcha_result[i].SetActive(true);
            yield return new WaitForSeconds(0.07f);

        }
    }

    /// <summary>
    /// Adds one copy of card num on the server; the reply is not read.
    /// </summary>
    IEnumerator Set_MyCard(int num)
    {
        UnityWebRequest www = UnityWebRequest.Get("http://game-server.example/_API/set_card?service=" + GameRootInfo.Service + "&uid=" + UIDManager.GetCUID() + "&card=" + num + "&cnt=1");
        yield return www.SendWebRequest();
        www.Dispose();

    }

    /// <summary>
    /// Runs after the charge. It waits one second, then goes on only if the balance read before the
    /// charge equals the returned balance plus the price, such as 100 before and 95 after a charge
    /// of 5; otherwise the application quits. The charge is turned into a draw count and sent to
    /// the pool chosen by g_case, and any other g_case value draws nothing.
    /// </summary>
    private IEnumerator Go_Gotcha(int gotcha_c)
    {
        if (gotcha_c == 5)
        {
            yield return new WaitForSeconds(1f);
            if (cur_coin == up_coin + gotcha_c)
            {
                // 5 - (5 - 1) = 1 draw.
                int num = gotcha_c - (gotcha_one_price - 1);
                if (PlayerPrefs.GetString("g_case") == "nomal")
                {
                    Debug.Log(PlayerPrefs.GetString("g_case"));
                    Luck_Nomal_Check(num);
                }
                else if(PlayerPrefs.GetString("g_case") == "event")
                {
                    Luck_Event_Check(num);
                }
            }
            else
            {
                Application.Quit();
            }
        }
        else if (gotcha_c == 45)
        {
            yield return new WaitForSeconds(1f);
            if (cur_coin == up_coin + gotcha_c)
            {
                // 45 - 35 = 10 draws.
                int num = gotcha_c - 35;
                if (PlayerPrefs.GetString("g_case") == "nomal")
                {
                    Luck_Nomal_Check(num);
                }
                else if (PlayerPrefs.GetString("g_case") == "event")
                {
                    Luck_Event_Check(num);
                }
            }
            else
            {
                Application.Quit();
            }
        }

    }

    /// <summary>
    /// Normal-draw buttons, called with 1 or 10. The balance request started here completes on a
    /// later frame, so each comparison uses cur_coin as last stored by Awake or an earlier draw.
    /// With enough coins the rank point is updated and the charge begins; otherwise the
    /// not-enough-coins notice opens.
    /// </summary>
    public void Gotcha_Card(int num)
    {
        PlayerPrefs.SetInt("Loading_check", 4);
        Popup_Gotcha.SetActive(false);
        switch (num)
        {
            case 1:
                StartCoroutine(Check_Have_Coin());
                if (cur_coin >= gotcha_one_price)
                {
                    RKManager.Update_Rank_Point("gotcha_one");
                    StartCoroutine(Update_Have_Coin(gotcha_one_price));
                }
                else
                {
                    Popup_Notice_On3();
                }
                break;
            case 10:
                StartCoroutine(Check_Have_Coin());
                if (cur_coin >= gotcha_ten_price)
                {
                    RKManager.Update_Rank_Point("gotcha_ten");
                    StartCoroutine(Update_Have_Coin(gotcha_ten_price));
                }
                else
                {
                    Popup_Notice_On3();
                }
                break;
        }
    }

    /// <summary>
    /// Reads the current balance from the server into cur_coin.
    /// </summary>
    IEnumerator Check_Have_Coin()
    {

        UnityWebRequest www = UnityWebRequest.Get("http://game-server.example/_API/get_user_coin?uid=" + UIDManager.GetCUID() + "&service=" + GameRootInfo.Service);
        yield return www.SendWebRequest();
        string check_coin = www.downloadHandler.text;
        www.Dispose();
        Parse_Check_Coin(check_coin);
    }

    /// <summary>
    /// Shows the loading image, waits one second, then asks the server to charge price and passes
    /// the returned balance to Parse_UpdateCoin, which starts Go_Gotcha.
    /// </summary>
    IEnumerator Update_Have_Coin(int price)
    {
        Image_Loading.SetActive(true);
        yield return new WaitForSeconds(1f);
        UnityWebRequest www = UnityWebRequest.Get("http://game-server.example/_API/set_user_coin?uid=" + UIDManager.GetCUID() + "&service=" + GameRootInfo.Service + "&coin=" + price);
        yield return www.SendWebRequest();
        string ret_coin = www.downloadHandler.text;
        www.Dispose();
        Parse_UpdateCoin(ret_coin, price);

    }

    /// <summary>
    /// Reads the number that starts three characters after the first 'n' and ends at the first '}'.
    /// For a reply like {"coin":120}, 'n' is at 5, so the number runs from 8 to 11 and gives 120.
    /// </summary>
    private void Parse_Check_Coin(string str)
    {
        int start_index = str.IndexOf("n");
        int end_index = str.IndexOf("}");

        string ret_str = str.Substring(start_index + 3, end_index - (start_index + 3));

        cur_coin = int.Parse(ret_str);
    }

    /// <summary>
    /// Parses the balance after the charge the same way as Parse_Check_Coin; the charge amount is
    /// handed on so Go_Gotcha can both check it and derive the draw count.
    /// </summary>
    private void Parse_UpdateCoin(string str, int price)
    {
        int start_index = str.IndexOf("n");
        int end_index = str.IndexOf("}");

        string ret_str = str.Substring(start_index + 3, end_index - (start_index + 3));

        up_coin = int.Parse(ret_str);
        StartCoroutine(Go_Gotcha(price));
    }

    /// <summary>
    /// g_case chooses the pool in Go_Gotcha. It is stored in PlayerPrefs, so it lasts until the
    /// other popup overwrites it.
    /// </summary>
    public void Popup_Gotcha_Nomal_On()
    {
        PlayerPrefs.SetString("g_case", "nomal");
        Popup_Gotcha.SetActive(true);
    }

    public void Popup_Gotcha_Nomal_Off()
    {
        Popup_Gotcha.SetActive(false);
    }

    public void Popup_Gotcha_Event_On()
    {
        PlayerPrefs.SetString("g_case", "event");
        Popup_Gotcha2.SetActive(true);
    }

    public void Popup_Gotcha_Event_Off()
    {
        Popup_Gotcha2.SetActive(false);
    }

    /// <summary>
    /// Reloads the active scene, which creates a fresh component and reruns Awake with every field
    /// reset.
    /// </summary>
    public void Popup_resultOff()
    {
        GameObject.Find("SoundManager_Gotche").GetComponent<SoundManager_Gotcha>().GotchaBGM_Off();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void Popup_Tuto_Off()
    {
        Popup_Tuto_Button.SetActive(false);
    }

    public void Popup_Profile_Info_Off()
    {
        Popup_Profile_Info.SetActive(false);
    }


    /// <summary>
    /// Sets star_count from the tier lists; a number in none of tiers one to four counts as five
    /// stars.
    /// </summary>
    public void Set_Star_Count(int num) {
        if (temp_star_one.Contains(num)) {
            star_count = 1;
        } else if (temp_star_two.Contains(num)) {
            star_count = 2;
        } else if (temp_star_three.Contains(num)) {
            star_count = 3;
        } else if (temp_star_four.Contains(num)) {
            star_count = 4;
        } else {
            star_count = 5;
        }
    }

    /// <summary>
    /// Shows and turns star num, then calls itself for the next star until star_count stars are
    /// out. After the last star it either offers the result button for the final card or, with
    /// cards left, pauses at timeScale 0 until PuaseProceed, hides the stars, counts the card off
    /// and starts the next reveal. For a three-star card it runs with num 0, 1 and 2.
    /// </summary>
    IEnumerator Rotatestar(int cardnum, int cardcount, int num)
    {
        Set_Star_Count(cardnum);
        yield return new WaitForSeconds(0.1f);

        if (num <= star_count)
        {
            Image_Group_Star[num].SetActive(true);
        }

        RectTransform star_rect = Image_Group_Star[num].GetComponent<RectTransform>();
        star_rect.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));

        float counter = 0.0f;
        while (counter < 0.05f)
        {
            counter += Time.deltaTime;
            if (counter >= 0.05f)
            {
                // The star turns once by 25 degrees, on the frame its 0.05-second timer runs out.
                star_rect.Rotate(new Vector3(0f, 0f, 25f));
            }

            yield return null;
        }

        num++;
        yield return new WaitForSeconds(0.1f);
        if (num < star_count)
        {
            StartCoroutine(Rotatestar(cardnum, cardcount, num));
        }
        else if (cardcount == 1)
        {
            // cardcount reaches 1 only on the last card of the batch, so this branch ends the
            // reveal.
            button_pause.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            button_result.SetActive(true);
        }
        else if (num == star_count && cardcount >= 2)
        {
            yield return new WaitForSeconds(0.5f);
            button_pause.SetActive(true);
            // WaitForSeconds uses scaled time, so with timeScale at 0 the wait below does not
            // advance until PuaseProceed sets it back to 1.
            Time.timeScale = 0f;
            yield return new WaitForSeconds(2f);

            for (int i = 0; i < Image_Group_Star.Length; i++)
            {
                Image_Group_Star[i].SetActive(false);
            }
            // Counts this card off and moves to the next position in result_num and in the sprite
            // dictionaries.
            cardcount--;
            card_proceed_temp++;
            Image_gotcha_proceed.SetActive(false);
            
            StartCoroutine(Card_Proceed_View(card_proceed, card_proceed_char, cardcount));
        }
    }

    /// <summary>
    /// Result button after the last card: shows the summary for the stored batch size.
    /// </summary>
    public void Finish_Proceed_Card()
    {
        button_result.SetActive(false);
        Show_Result_Gotcha(result_num, PlayerPrefs.GetInt("result_count"));
    }

    /// <summary>
    /// Flags four- and five-star cards as rare, which adds the rare effect before the reveal.
    /// </summary>
    public void Check_case_rare(int num)
    {
        if (temp_star_four.Contains(num) || temp_star_five.Contains(num))
        {
            card_check_rare = 1;
        }
        else {
            card_check_rare = 0;
        }
    }


    /// <summary>
    /// Plays the rare sound and effect and starts the text fade. The caller starts this without
    /// waiting on it, so its final wait delays nothing else.
    /// </summary>
    IEnumerator Proceed_rarecard_effect(int num)
    {
        GameObject.Find("SoundManager_Gotche").GetComponent<SoundManager_Gotcha>().CharRareSound();
        rare_effect.SetActive(true);
        StartCoroutine(Text_Proceed_Show(num));
        yield return new WaitForSeconds(1.2f);
    }

    /// <summary>
    /// Shows the card's first line and fades it in over one second by setting its alpha to the
    /// elapsed time, then hides the effect 0.8 seconds later.
    /// </summary>
    IEnumerator Text_Proceed_Show(int cardnum) {
        Text raretext = rare_effect_text.GetComponent<Text>();
        raretext.text = ch_info[cardnum].text_1;
        float counter = 0.0f;
        while (counter < 1.0f)
        {
            counter += Time.deltaTime;
            if (counter <= 1.0f)
            {
                Color tempColor = rare_effect_text.GetComponent<Text>().color;
                tempColor.a = counter;
                rare_effect_text.GetComponent<Text>().color = tempColor;
            }

            yield return null;
        }
        yield return new WaitForSeconds(0.8f);
        rare_effect.SetActive(false);
    }

    IEnumerator FireWork()
    {
        Firework.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        Firework.SetActive(false);
    }

    IEnumerator SwapCardImage()
    {
        SwapCard.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        SwapCard.SetActive(false);
    }


    /// <summary>
    /// Reveals the card at card_proceed_temp. Rare cards get the effect and one extra second, then
    /// a swap flash; after 0.7 seconds the sound and fireworks play and the card's two sprites fade
    /// in. Rotatestar then shows the stars, and num is the number of cards still to reveal, this
    /// one included.
    /// </summary>
    IEnumerator Card_Proceed_View(Dictionary<int,Sprite> temp1, Dictionary<int, Sprite> temp2, int num)
    {
        yield return new WaitForSeconds(0.3f);
        Image_gotcha_proceed_bg.SetActive(true);

        card_check_rare = 0;
        // Rarity is judged from result_num at the same position the sprites are read from.
        Check_case_rare(result_num[card_proceed_temp]);
        
        if (card_check_rare == 1)
        {
            StartCoroutine(Proceed_rarecard_effect(result_num[card_proceed_temp]));
            yield return new WaitForSeconds(1f);
            StartCoroutine(SwapCardImage());
        }
        else {
            StartCoroutine(SwapCardImage());
        }

        yield return new WaitForSeconds(0.7f);
        GameObject.Find("SoundManager_Gotche").GetComponent<SoundManager_Gotcha>().CharShowSound();
        StartCoroutine(FireWork());
        Image_gotcha_proceed.GetComponent<Image>().sprite = temp1[card_proceed_temp];
        Image_gotcha_proceed_char.GetComponent<Image>().sprite = temp2[card_proceed_temp];
        Image_gotcha_proceed.SetActive(true);
        Image_gotcha_proceed_char.SetActive(true);

        float counter = 0.0f;
        while (counter < 0.125f)
        {
            counter += Time.deltaTime;
            if (counter <= 1.0f) {
                Color tempcolor1 = Image_gotcha_proceed.GetComponent<Image>().color;
                Color tempcolor2 = Image_gotcha_proceed_char.GetComponent<Image>().color;
                // Alpha is eight times the elapsed time, so 0.0625 seconds gives half opacity and
                // 0.125 seconds gives full.
                tempcolor1.a = counter * 8;
                tempcolor2.a = counter * 8;
                Image_gotcha_proceed.GetComponent<Image>().color = tempcolor1;
                Image_gotcha_proceed_char.GetComponent<Image>().color = tempcolor2;
            }


            yield return null;
        }

        yield return new WaitForSeconds(0.05f);
        // Stars start at index 0, and num carries the remaining-card count into Rotatestar.
        StartCoroutine(Rotatestar(result_num[card_proceed_temp], num, 0));
    }

    /// <summary>
    /// Pause button during a multi-draw reveal: restores normal time so Rotatestar's scaled wait
    /// can finish and move on to the next card.
    /// </summary>
    public void PuaseProceed()
    {
        Time.timeScale = 1f;
        button_pause.SetActive(false);
    }

    /// <summary>
    /// Shows the large art of the card last opened in the info panel, found through detail_num.
    /// </summary>
    public void Click_Detail_Card_On()
    {
        Popup_Gotcha_D_Card.GetComponent<Image>().sprite = card_detail[PlayerPrefs.GetInt("detail_num")];
        Popup_Gotcha_D_bg.SetActive(true);
    }

    public void Click_Detail_Card_Off()
    {
        Popup_Gotcha_D_bg.SetActive(false);
    }

    /// <summary>
    /// Second tutorial slideshow: clicks one to four show pages 0 to 3, and the fifth click closes
    /// it and resets the step. When Popup_totu_notice opens it, page 0 is already shown and the
    /// step already advanced, so the next click shows page 1.
    /// </summary>
    public void Click_Tuto_Button()
    {
        if (click_check == 0)
        {
            Popup_Tuto2_Button_Image.GetComponent<Image>().sprite = tuto_images[0];
            click_check++;
        }
        else if (click_check == 1)
        {
            Popup_Tuto2_Button_Image.GetComponent<Image>().sprite = tuto_images[1];
            click_check++;
        }
        else if (click_check == 2)
        {
            Popup_Tuto2_Button_Image.GetComponent<Image>().sprite = tuto_images[2];
            click_check++;

        }
        else if (click_check == 3)
        {
            Popup_Tuto2_Button_Image.GetComponent<Image>().sprite = tuto_images[3];
            click_check++;
        }
        else
        {
            click_check = 0;
            Popup_Tuto2_Button.SetActive(false);
        }
    }

    /// <summary>
    /// Event-draw counterpart of Gotcha_Card. It differs only in closing Popup_Gotcha2; the pool is
    /// still picked by g_case, which Popup_Gotcha_Event_On sets to event.
    /// </summary>
    public void E_Gotcha_Card(int num)
    {
        PlayerPrefs.SetInt("Loading_check", 4);
        Popup_Gotcha2.SetActive(false);
        switch (num)
        {
            case 1:
                StartCoroutine(Check_Have_Coin());
                if (cur_coin >= gotcha_one_price)
                {
                    RKManager.Update_Rank_Point("gotcha_one");
                    StartCoroutine(Update_Have_Coin(gotcha_one_price));
                }
                else
                {
                    Popup_Notice_On3();
                }
                break;
            case 10:
                StartCoroutine(Check_Have_Coin());
                if (cur_coin >= gotcha_ten_price)
                {
                    RKManager.Update_Rank_Point("gotcha_ten");
                    StartCoroutine(Update_Have_Coin(gotcha_ten_price));
                }
                else
                {
                    Popup_Notice_On3();
                }
                break;
        }
    }

    /// <summary>
    /// Hides the ranking panel and opens the inventory with the event draw popup on top.
    /// </summary>
    public void Switch_Event_Panel()
    {
        Ranking_Panel.SetActive(false);
        Popup_Profile_Group_On();
        Popup_Gotcha_Event_On();
    }

    public void Popup_totu_notice() {
        Popup_Tuto2_Button_Image.GetComponent<Image>().sprite = tuto_images[0];
        click_check++;
        Popup_Tuto2_Button.SetActive(true);
    }
    public void Popup_Notice_On()
    {
        Popup_Notice.SetActive(true);
    }

    public void Popup_Notice_Confirm()
    {
        Popup_Notice.SetActive(false);
    }

    public void Popup_Notice_On3()
    {
        Popup_Notice3.SetActive(true);
    }

    public void Popup_Notice_Confirm3()
    {
        Popup_Notice3.SetActive(false);
    }

    public void Popup_Notice_Detail_On()
    {
        Popup_Notice_Detail.SetActive(true);
    }

    public void Popup_Notice_Detail_Off()
    {
        Popup_Notice_Detail.SetActive(false);
    }

    public void Popup_Notice_Detail2_On()
    {
        Popup_Notice_Detail2.SetActive(true);
    }

    public void Popup_Notice_Detail2_Off()
    {
        Popup_Notice_Detail2.SetActive(false);
    }


}

/*
 * Fetches the player's own rank and score and the top ten ranking list from a ranking web API, and
 * shows them in UI Text fields. Awake clears cached state and starts two independent coroutines,
 * Get_MyRank and Get_All_Rank, which parse LitJson responses into strings and then call
 * Update_Rank_Text or Update_Ranking_List. These coroutines can finish in either order because
 * each writes only its own fields. Update_Rank_Point maps a case string to a fixed score and sends
 * it. Set_Score_gotch then calls Update_Data, which resets the same state as Awake and fetches
 * both again.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Ranking_Manager : MonoBehaviour
{
    public GameObject ButtonRank;
    /// <summary>
    /// Panels switched by Toogle_swap, where only the index passed is left active.
    /// </summary>
    public GameObject[] Ranking_Panel_Group;
    /// <summary>
    /// Ranker row objects; when the count is above zero, Get_All_Rank indexes up to ten of them, so
    /// at least ten are expected.
    /// </summary>
    public GameObject[] Ranking_Ranker_List;

    public Text text_my_rank;
    public Text text_my_point;
    public Text text_my_rank_home;
    public Text text_my_point_home;
    public Text text_event_endday;
    /// <summary>
    /// Index-aligned with list_ranker_name and list_ranker_point; Update_Ranking_List fills the
    /// first num entries.
    /// </summary>
    public Text[] Text_Ranker_name;
    public Text[] Text_Ranker_Point;

    /// <summary>
    /// Kept as strings straight from the JSON; a rank of "0" means the player is not ranked.
    /// </summary>
    private string my_point;
    private string my_rank;

    /// <summary>
    /// Get_All_Rank only appends to these lists, so they must be cleared before each refetch or
    /// entries would repeat.
    /// </summary>
    private List<string> list_ranker_point = new List<string>();
    private List<string> list_ranker_name = new List<string>();

    private string event_end;

    /// <summary>
    /// Fixed scores sent by Update_Rank_Point: 500 for one case, 7000 for the other.
    /// </summary>
    private static int point_gotcha_one = 500;
    private static int point_gotcha_ten = 7000;

    public Ranking_Manager Instance;

    private void Awake()
    {
        list_ranker_point.Clear();
        list_ranker_name.Clear();
        my_point = string.Empty;
        my_rank = string.Empty;
        StartCoroutine(Get_MyRank());
        StartCoroutine(Get_All_Rank());
        // One-shot flag, reset to 0 straight away so the rank button opens only on the first load
        // after it was set.
        if (PlayerPrefs.GetInt("go_eventhome") == 1)
        {
            PlayerPrefs.SetInt("go_eventhome", 0);
            ButtonRank.SetActive(true);
        }
    }

    public void Go_Fenrotix()
    {
        Application.OpenURL("http://community.example/bbs/board.php?bo_table=trainee_guide&wr_id=6");
    }

    public void Update_Rank_Text()
    {
        // An unranked player gets a label with no rank suffix, while ranked players get the number
        // followed by " 위".
        if (my_rank == "0")
        {
            my_rank = "순위권 밖";
            text_my_rank.text = my_rank;
            text_my_point.text = my_point + " pt";
            text_my_rank_home.text = my_rank;
            text_my_point_home.text = my_point + " pt";
        }
        else  
        {
            text_my_rank.text = my_rank + " 위";
            text_my_point.text = my_point + " pt";
            text_my_rank_home.text = my_rank + " 위";
            text_my_point_home.text = my_point + " pt";
        }
        text_event_endday.text = event_end + " 24:00";

    }
   
    /// <summary>
    /// num must not exceed either list's count or the Text arrays' length, or indexing throws.
    /// </summary>
    public void Update_Ranking_List(int num)
    {
        for (int a = 0; a < num; a++)
        {
            
            Text_Ranker_name[a].text = list_ranker_name[a];
            Text_Ranker_Point[a].text = list_ranker_point[a] + " pt";
        }
    }

    public void Button_Rank_On()
    {
        ButtonRank.SetActive(true);
    }
    public void Button_Rank_Off()
    {
        ButtonRank.SetActive(false);
    }

//포인트 계산
    public void Update_Rank_Point(string pointcase)
    {
        // Unknown case strings send no request and trigger no refresh.
        switch(pointcase)
        {
            case "gotcha_one":
                StartCoroutine(Set_Score_gotch(point_gotcha_one));
                break;
            case "gotcha_ten":
                StartCoroutine(Set_Score_gotch(point_gotcha_ten));
                break;
            default:
                break;
        }
     
    }
    //상위 10위 이내 가져오기
    IEnumerator Get_All_Rank()
    {
        UnityWebRequest www =
            UnityWebRequest.Get("http://rank-api.example/_API/get_rank?service=trainee");
        yield return www.SendWebRequest();

        // The text is read before Dispose frees the handler; on failure the coroutine ends quietly
        // and the UI is left unchanged.
        string rankdata = www.downloadHandler.text;
        bool failed = www.isNetworkError || www.isHttpError;
        www.Dispose();
        if (failed) yield break;
        JsonData rankerlist = JsonMapper.ToObject(rankdata);

        
        // rankerlist[1] is an array whose element 0 holds the count and whose elements 1 to count
        // hold entries with "score" and "name".
        int ranker_count = int.Parse(rankerlist[1][0].ToString());

        if(ranker_count == 0)
        {
            for(int a=0; a<Ranking_Ranker_List.Length;a++)
            {
                Ranking_Ranker_List[a].SetActive(false); 
            }
        }
        else if(ranker_count>0 && ranker_count<11)
        {
            for (int b =0; b<ranker_count; b++)
            {
                Ranking_Ranker_List[b].SetActive(true);
            }

            for(int c = 1; c<= ranker_count; c++)
            {
                list_ranker_point.Add(rankerlist[1][c]["score"].ToString());
                list_ranker_name.Add(rankerlist[1][c]["name"].ToString());
            }

            Update_Ranking_List(ranker_count);

        }
        else
        {
            // Counts above ten are capped, so only the first ten entries are read and shown.
            for (int nx = 0; nx < 10; nx++)
            {
                Ranking_Ranker_List[nx].SetActive(true);
            }
            for (int d = 1; d <11; d++)
            {
                list_ranker_point.Add(rankerlist[1][d]["score"].ToString());
                list_ranker_name.Add(rankerlist[1][d]["name"].ToString());
            }

            Update_Ranking_List(10);
        }
   
    }

    IEnumerator Get_MyRank()
    {
        UnityWebRequest www =
            UnityWebRequest.Get("http://rank-api.example/_API/get_score?service=trainee&uid=" + UIDManager.GetCUID());
        yield return www.SendWebRequest();

        string rankdata = www.downloadHandler.text;
        bool failed = www.isNetworkError || www.isHttpError;
        www.Dispose();
        if (failed) yield break;
        JsonData myrank = JsonMapper.ToObject(rankdata);


        // The response is read by position: index 6 is the rank, 2 is the score and 5 is the event
        // end date.
        my_rank = myrank[6].ToString();
        my_point = myrank[2].ToString();
        event_end = myrank[5].ToString();
        Update_Rank_Text();
        
    }

    IEnumerator Set_Score_gotch(int score)
    {
        UnityWebRequest www =
            UnityWebRequest.Get("http://rank-api.example/_API/set_score?service=trainee&uid=" + UIDManager.GetCUID() + "&score=" + score);
           
        // The response is not checked, so the refresh below runs even if the request failed.
        yield return www.SendWebRequest();

        www.Dispose();

        Update_Data();
    }

    void Update_Data()
    {
        list_ranker_point.Clear();
        list_ranker_name.Clear();
        my_point = string.Empty;
        my_rank = string.Empty;
        StartCoroutine(Get_MyRank());
        StartCoroutine(Get_All_Rank());
    }


    //이벤트 스위치
    public void Toogle_swap(int num)
    {
        // A num outside the array's range leaves every panel hidden.
        for (int a = 0; a < Ranking_Panel_Group.Length; a++)
        {
            if (a == num)
            {
                Ranking_Panel_Group[a].SetActive(true);
            }
            else
            {
                Ranking_Panel_Group[a].SetActive(false);
            }
        }
    }
}

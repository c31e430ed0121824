/*
 * Shows a randomly picked tip on load. The first time that tip is dismissed, a tutorial opens, and
 * the training_tuto PlayerPrefs flag keeps it from opening again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Training_Loading : MonoBehaviour {

    public GameObject Text_Tip;
    public GameObject G_Tuto;
    private int tuto_counting;
    private static string[] text_tip = { "캐릭터를 터치하면 다이아를 받을 수 있습니다.", "각 구역별로 쌓을 수 있는 미션이 다릅니다",
        "현재 훈련하기 베타 서비스입니다", "아이돌을 훈련시켜 다이아를 모아보세요." };
    public void Awake()
    {
        tuto_counting = 0;
        // Random.Range with int bounds excludes the maximum, so id is always a valid index into
        // text_tip.
        int id = Random.Range(0, text_tip.Length);
        Text_Tip.GetComponentInChildren<Text>().text = text_tip[id];
        Text_Tip.SetActive(true);
    }
    public void Click_Tip()
    {

         Text_Tip.SetActive(false);
         if (PlayerPrefs.GetInt("training_tuto") == 0)
         {
             PlayerPrefs.SetInt("training_tuto", 1);
             G_Tuto.SetActive(true);
         }
    }
    public void Click_training_tuto()
    {
        G_Tuto.SetActive(false);
    }
}

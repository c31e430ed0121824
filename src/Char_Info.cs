/*
 * Holds one character's profile: its name, used as its id, five text strings and a card name, all
 * assigned in the constructor and stored in public fields.
 */
using UnityEngine;

//캐릭터가 가지고 있는 이미지가 보이는 프로필 정보들을 저장해두는 곳.
public class Char_Info
{
    public string char_name;            //캐릭터의 이름. 즉 캐릭터의 id 를 의미한다.
    public string text_1;
    public string text_2;
    public string text_3;
    public string text_4;
    public string text_5;
    public string card_name;            //카드 이름
    public Char_Info(string name, string text1, string text2, string text3, string text4, string text5, string cardname)
    {
        char_name = name;
        text_1 = text1;
        text_2 = text2;
        text_3 = text3;
        text_4 = text4;
        text_5 = text5;
        card_name = cardname;
    }
}

/*
 * Holds the shared asset bundle settings: the download base URL built from GameRootInfo.Service,
 * an overall version number, seven bundle type names, and per-type dictionaries for version, index
 * and size lists keyed by those same names. Every member is a public mutable static, so any code
 * can read or change them; each type starts at version 1, index 0 and an empty size list.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// The dictionary keys must match the strings in type exactly, so versionset[type[3]] finds
/// "character", while a name absent from the dictionaries throws KeyNotFoundException.
/// AssetBundleURL is concatenated once during static initialization, so a later change to
/// GameRootInfo.Service does not alter it.
/// </summary>
static public class AssetBundlesInfo
{
    //인트로 다운로드 화면에서 리소스를 다운로드할 때 사용할 서버 URL
    static public string AssetBundleURL = "https://cdn.example/game/assetbundles/" + GameRootInfo.Service + "/";

    //버저닝 체크 변수.
    static public int version = 1;

    //에셋번들 타입. 0(백그라운드),1(배경음),2(효과음),3(캐릭터),4(이펙트),5(보이스),6(일러스트)
    static public string[] type = new string[7] { "background", "backsound", "effectsound", "character", "effect", "voicesound", "illustration" };

    //각 에셋번들 버전
    static public Dictionary<string, int> versionset = new Dictionary<string, int>()
    {
        {"background", 1 },
        {"backsound", 1 },
        {"effectsound", 1 },
        {"character", 1 },
        {"effect", 1 },
        {"voicesound", 1 },
        {"illustration", 1 }
    };

    //각 에셋번들 인덱스
    static public Dictionary<string, int> assets_index = new Dictionary<string, int>()
    {
        {"background", 0 },
        {"backsound", 0 },
        {"effectsound", 0 },
        {"character", 0 },
        {"effect", 0 },
        {"voicesound", 0 },
        {"illustration", 0 }
    };

    //각 에셋번들 사이즈.
    static public Dictionary<string, List<int>> assets_size = new Dictionary<string, List<int>>()
    {
        {"background", new List<int>() },
        {"backsound", new List<int>() },
        {"effectsound", new List<int>() },
        {"character", new List<int>() },
        {"effect", new List<int>() },
        {"voicesound", new List<int>() },
        {"illustration", new List<int>() }
    };
}

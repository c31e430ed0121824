using UnityEngine;

//유저 아이디. 처음 한 번 만들어서 PlayerPrefs 에 저장해 두고 계속 사용한다.
static public class UIDManager
{
    static public string GetCUID()
    {
        string cuid = PlayerPrefs.GetString("CUID");
        if (cuid == string.Empty)
        {
            cuid = System.Guid.NewGuid().ToString("N");
            PlayerPrefs.SetString("CUID", cuid);
        }
        return cuid;
    }
}

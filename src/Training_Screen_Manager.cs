/*
 * On Awake, forces a 600x400 full-screen resolution and logs the screen width.
 */
using UnityEngine;

public class Training_Screen_Manager : MonoBehaviour
{
    void Awake()
    {
        Screen.SetResolution(600, 400, true);
        Debug.Log("화면 사이즈" + Screen.width);
    }
}

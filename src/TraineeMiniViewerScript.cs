/*
 * Unity component whose Awake callback, run when the object loads, does nothing.
 */
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class TraineeMiniViewerScript : MonoBehaviour
{
    void Awake()
    {
        
    }
}

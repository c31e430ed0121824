// The host's part, what the Unity player and the game's scene files do: builds the "Profile" and
// "Training" scenes, wires the components' public fields as the scene's inspector would, presses
// buttons and runs frames, and prints what is shown.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    // How many objects each array field holds.
    static readonly Dictionary<string, int> counts = new Dictionary<string, int>
    {
        { "profile_group", 64 }, { "profile_pick", 64 }, { "gotcha_result", 10 }, { "Profile_Info_Text", 5 },
        { "Profile_Info_Text_Lock", 5 }, { "Image_Group_Star", 5 }, { "tuto_images", 4 },
        { "Ranking_Panel_Group", 2 }, { "Ranking_Ranker_List", 10 }, { "Text_Ranker_name", 10 }, { "Text_Ranker_Point", 10 }
    };

    static readonly Dictionary<string, string[]> dropdowns = new Dictionary<string, string[]>
    {
        { "Categoty_Char", new[] { "전체", "최현우", "민지성", "이영헌", "김정현", "윤찬희", "이은호" } },
        { "Categoty_Star", new[] { "전체", "★", "★★", "★★★", "★★★★", "★★★★★" } }
    };

    // The handler that the scene binds to each dropdown.
    static readonly Dictionary<string, string> dropdownHandlers = new Dictionary<string, string>
    {
        { "Categoty_Char", "Click_Category_Char" }, { "Categoty_Star", "Click_Category_Star" }
    };

    // The GameObject fields shown at start (by name, without an index); every other one starts hidden.
    static readonly string[] shownAtStart =
    {
        "Image_Loading", "Ranking_Panel_Group[0]", "Popup_Tuto_Button_Image", "Popup_Tuto2_Button_Image", "Popup_Gotcha_D_Card",
        "rare_effect_text", "Profile_Info_Text", "Categoty_Char", "Categoty_Star", "Button_Ticket_Start"
    };

    // The GameObject fields that hold a text.
    static readonly string[] texts = { "Profile_Info_Text", "rare_effect_text", "Text_Tip" };

    // The popup or panel each object sits in: it is seen only while that one is ("[]": the same index).
    static readonly Dictionary<string, string> inside = new Dictionary<string, string>
    {
        { "Popup_Tuto_Button_Image", "Popup_Tuto_Button" }, { "Popup_Tuto2_Button_Image", "Popup_Tuto2_Button" },
        { "Popup_Gotcha_D_Card", "Popup_Gotcha_D_bg" }, { "rare_effect_text", "rare_effect" },
        { "Image_info_char", "Popup_Profile_Info" }, { "text_info_name", "Popup_Profile_Info" }, { "text_LV", "Popup_Profile_Info" },
        { "text_pnum", "Popup_Profile_Info" }, { "Profile_Info_Text", "Popup_Profile_Info" }, { "Profile_Info_Text_Lock", "Popup_Profile_Info" },
        { "Button_Cstory", "Popup_Profile_Info" }, { "Categoty_Char", "Popup_Profile_Group" }, { "Categoty_Star", "Popup_Profile_Group" },
        { "profile_group", "Popup_Profile_Group" }, { "profile_pick", "Popup_Profile_Group" }, { "gotcha_result", "Popup_Gotcha_Result" },
        { "Button_Ticket_Start", "Image_Loading_Ticket_bg" }, { "Image_gotcha_proceed", "Image_gotcha_proceed_bg" },
        { "Image_gotcha_proceed_char", "Image_gotcha_proceed_bg" }, { "Image_Group_Star", "Image_gotcha_proceed_bg" },
        { "AdsRewardPopupText", "AdsRewardPopup" }, { "DailyAdsPopup", "PopupHolder" }, { "AdsRewardPopup", "PopupHolder" },
        { "Text_Ranker_name", "Ranking_Ranker_List[]" }, { "Text_Ranker_Point", "Ranking_Ranker_List[]" }
    };

    // Loads the scene and runs frames until nothing waits.
    public static void Load(string scene)
    {
        SceneManager.sceneBuilder = Build;
        SceneManager.LoadScene(scene);
        PlayerLoop.RunUntilIdle();
    }

    static void Build(string scene)
    {
        if (scene == "Profile")
        {
            Wire(new GameObject("SoundManager_Gotche").AddComponent<SoundManager_Gotcha>());
            new GameObject("Image_Char").AddComponent<Image>();
            new GameObject("Image_info_char").AddComponent<Image>();
            Wire(new GameObject("Ranking_Manager").AddComponent<Ranking_Manager>());
            Wire(new GameObject("UnityAdsManager").AddComponent<UnityAdsManager>());
            Wire(new GameObject("UI_Profile_Manager").AddComponent<UI_Profile_Manager>());
        }
        else if (scene == "Training")
        {
            new GameObject("SoundManager").AddComponent<AudioSource>();
            Wire(new GameObject("Training_Loading").AddComponent<Training_Loading>());
            new GameObject("Training_Screen_Manager").AddComponent<Training_Screen_Manager>();
            new GameObject("Training_Sound").AddComponent<Training_Sound>();
        }
        else
        {
            throw new ArgumentException("no scene " + scene + " (Profile or Training)");
        }
    }

    static void Wire(MonoBehaviour component)
    {
        foreach (FieldInfo field in component.GetType().GetFields())
        {
            Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            if (!field.FieldType.IsArray)
            {
                field.SetValue(component, Make(type, field.Name));
                continue;
            }
            Array array = Array.CreateInstance(type, counts[field.Name]);
            for (int i = 0; i < array.Length; i++) array.SetValue(Make(type, field.Name + "[" + i + "]"), i);
            field.SetValue(component, array);
        }
    }

    // A blank sprite or clip; an object named after the field, with a text or audio source for such a
    // field, and a dropdown, text or image for a GameObject field; else the scene's component.
    static object Make(Type type, string name)
    {
        if (type == typeof(Sprite) || type == typeof(AudioClip))
        {
            UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        if (type == typeof(Text) || type == typeof(AudioSource)) return new GameObject(name).AddComponent(type);
        if (type != typeof(GameObject)) return Objects().SelectMany(o => o.GetComponents<MonoBehaviour>()).First(type.IsInstanceOfType);
        GameObject gameObject = new GameObject(name);
        string field = name.Split('[')[0];
        gameObject.SetActive(shownAtStart.Contains(name) || shownAtStart.Contains(field));
        if (dropdowns.TryGetValue(name, out string[] options))
            gameObject.AddComponent<Dropdown>().options = options.Select(text => new Dropdown.OptionData(text)).ToList();
        else if (texts.Contains(field))
            gameObject.AddComponent<Text>();
        else
            gameObject.AddComponent<Image>();
        return gameObject;
    }

    public static GameObject[] Objects() => SceneManager.GetActiveScene().GetRootGameObjects();

    // Any object of the scene by name, shown or not.
    public static GameObject Named(string name) => Objects().First(o => o.name == name);

    // One button press: "Method", "Method 3" (a public method of a scene component, with an optional
    // whole-number argument), or "set Categoty_Char 2" (picks a dropdown entry and calls the handler
    // the scene binds to it). Then runs frames until nothing waits; false when that was capped.
    public static bool Press(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 3 && words[0] == "set" && dropdownHandlers.TryGetValue(words[1], out string handler))
        {
            Named(words[1]).GetComponent<Dropdown>().value = int.Parse(words[2]);
            Call(handler);
        }
        else if (words.Length > 0)
        {
            Call(words[0], words.Skip(1).Select(word => (object)int.Parse(word)).ToArray());
        }
        return PlayerLoop.RunUntilIdle();
    }

    static void Call(string method, params object[] args)
    {
        foreach (MonoBehaviour component in Objects().SelectMany(o => o.GetComponents<MonoBehaviour>()))
        {
            MethodInfo found = component.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (found == null || found.GetParameters().Length != args.Length) continue;
            try { found.Invoke(component, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return;
        }
        Console.WriteLine("No button " + method + " with " + args.Length + " argument(s) in this scene.");
    }

    // Each object that is seen, with its text, sprite, dropdown pick or scale, and the music playing.
    public static void Show()
    {
        Console.WriteLine("-- " + SceneManager.GetActiveScene().name + (Time.timeScale == 0f ? " (paused)" : ""));
        foreach (GameObject shown in Objects().Where(Seen))
        {
            Text text = shown.GetComponent<Text>();
            Image image = shown.GetComponent<Image>();
            Dropdown dropdown = shown.GetComponent<Dropdown>();
            string what = text != null ? (text.text == "" ? null : " \"" + text.text + "\"")
                : dropdown != null ? " ▾ " + dropdown.options[dropdown.value].text
                : image != null ? (image.sprite == null ? "" : " [" + image.sprite.name + "]")
                : shown.GetComponent<AudioSource>()?.isPlaying == true ? " (playing)" : null;
            if (what == null) continue;
            if (shown.transform.localScale.x != 1f) what += " (scale " + shown.transform.localScale.x + ")";
            Console.WriteLine("  " + shown.name + what);
        }
    }

    static bool Seen(GameObject gameObject)
    {
        string[] parts = gameObject.name.Split('[');
        if (!gameObject.activeSelf) return false;
        if (!inside.TryGetValue(parts[0], out string container)) return true;
        return Seen(Named(container.Replace("[]", parts.Length > 1 ? "[" + parts[1] : "")));
    }
}

/*
 * Draws the game's main menu scene with Unity's immediate-mode GUI, and a loading overlay with a
 * random tip while a scene change is pending. Each OnGUI pass picks one screen from currentMenu;
 * buttons on that screen either change currentMenu or write settings and load another scene.
 * Update recomputes button size and the vertical offset from the screen size every frame, so
 * layout follows resolution changes. Start must run first: it reads the wallet and stats shown on
 * the profile page, sets the button count used for centering, and picks the tip.
 */
using UnityEngine;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;
using System;

public class MainMenu : VelnenixBehaviour {

    public GUISkin skin;

    /// <summary>
    /// Starts at Main, the enum's first value, so the scene opens on the main menu. Only button
    /// handlers in the draw methods change it.
    /// </summary>
    private MenuElements currentMenu;

    private int availableMoney;

    private VelnenixBehaviour.PlayerStats playerStats;

    private float buttonWidth;

    private float buttonHeight;

    /// <summary>
    /// Used only to centre the button stack vertically. Start lowers it to 3 in demo builds so the
    /// centering matches the three-button demo menu.
    /// </summary>
    private int btnCount = 5;

    private string[] loadingTips = new string[] { "Try to block while the oponent is blocking, this way you will refill stamina and will be more effective in combat"
            , "Try to be quick, if you manage to hit your opponent quickly twice in a row, you will stunt him for a while"
            , "If you are low on health, try to block more often and hit when the oponent is getting tired"
            , "Please don't hurt animals! Use our game for that" };
    /// <summary>
    /// Chosen once in Start, so the same tip stays on screen for the whole loading period.
    /// </summary>
    private int loadingTipIndex;

    private float menuTopOffset;

    private enum MenuElements
    {
        Main,
        Settings,
        PlayerProfile,
        Info
    }

    private void Start()
    {
        if (VelnenixBehaviour.isDemo)
        {
            btnCount = 3;
        }

        StopAds();

        // Money and stats are read once here. The profile page shows these cached values, so
        // changes made while the menu is open do not appear.
        DAODb db = new DAODb();
        availableMoney = db.getMoney();
        playerStats = GetPlayerStats();
        // The int overload of Random.Range excludes the upper bound, giving an index from 0 to 3
        // for the four tips.
        loadingTipIndex = UnityEngine.Random.Range(0, loadingTips.Length);
    }

    private void Update()
    {
        // Height is tied to width, so buttons keep their shape. For example, a 1000-pixel-wide
        // screen gives 400 by 78.8.
        buttonWidth = Screen.width * 0.4f;
        buttonHeight = buttonWidth * 0.197f;

        // Each button takes buttonHeight plus a 1-pixel gap. Screen.height / 2 is integer
        // division. With 800 pixels of height, a 78.8 button height and 5 buttons, this gives 400
        // - (394 + 5) / 2 = 200.5.
        menuTopOffset = Screen.height / 2 - (buttonHeight * btnCount + btnCount) / 2;
    }

    private void OnGUI()
    {
        // While a requested level load is still pending, a full-screen overlay replaces the menu.
        // Returning early keeps the menu buttons from being drawn or clicked again.
        if (Application.isLoadingLevel)
        {
            GUI.skin = skin;
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
            GUI.Label(new Rect(0, Screen.height / 2 - 25, Screen.width, 50), "LOADING...");
            GUI.Label(new Rect(0, Screen.height - 70, Screen.width, 70), loadingTips[loadingTipIndex], skin.customStyles[0]);
            return;
        }
        GUI.skin = skin;
        switch (currentMenu)
        {
            case MenuElements.Main:
                if (VelnenixBehaviour.isDemo)
                {
                    drawMainMenuDemo();
                }
                else
                {
                    drawMainMenu();
                }
                break;
            case MenuElements.Settings:
                drawSettings();
                break;
            case MenuElements.PlayerProfile:
                drawProfile();
                break;
            case MenuElements.Info:
                drawMoreInfo();
                break;
            default:
                if (VelnenixBehaviour.isDemo)
                {
                    drawMainMenuDemo();
                }
                else
                {
                    drawMainMenu();
                }
                break;
        }
    }

    private void drawMainMenu()
    {
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);

        // The group is tall enough for five rows. Each row n below sits at buttonHeight * n + n,
        // which leaves 1 pixel between buttons.
        GUI.BeginGroup(new Rect((Screen.width / 2 - buttonWidth / 2), menuTopOffset, buttonWidth, buttonHeight * 5 + 5));
        if (GUI.Button(new Rect(0, 0, buttonWidth, buttonHeight), "Fight"))
        {
            // Flushing before the load writes the flag out before the scene changes, so code in
            // the next scene can read it.
            PlayerPrefs.SetBool("career", true);
            PlayerPrefs.Flush();
            Application.LoadLevel("BarScene");
        }
        if (GUI.Button(new Rect(0, buttonHeight * 1 + 1, buttonWidth, buttonHeight), "The Basement"))
        {
            Application.LoadLevel("TrainingRoom");
        }

        if (GUI.Button(new Rect(0, buttonHeight * 2 + 2, buttonWidth, buttonHeight), "Clear player stats"))
        {
            // Erases every stored key, including the mute and quality settings, not only player
            // stats.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Flush();
        }
        if (GUI.Button(new Rect(0, buttonHeight * 3 + 3, buttonWidth, buttonHeight), "Test area"))
        {
            PlayerPrefs.SetBool("career", false);
            PlayerPrefs.Flush();
            Application.LoadLevel("PhysicsTest");
        }

        if (GUI.Button(new Rect(0, buttonHeight * 4 + 4, buttonWidth, buttonHeight), "Exit"))
        {
            Application.Quit();
        }

        GUI.EndGroup();
    }

    private void drawMainMenuDemo()
    {
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);

        GUI.BeginGroup(new Rect((Screen.width / 2 - buttonWidth / 2), menuTopOffset, buttonWidth, buttonHeight * 5 + 5));
        if (GUI.Button(new Rect(0, 0, buttonWidth, buttonHeight), "Fight"))
        {
            // The demo's Fight sets career to false, the reverse of the full menu's Fight.
            PlayerPrefs.SetBool("career", false);
            PlayerPrefs.Flush();
            Application.LoadLevel("BarScene");
        }

        if (GUI.Button(new Rect(0, buttonHeight * 1 + 1, buttonWidth, buttonHeight), "About the game"))
        {
            this.currentMenu = MenuElements.Info;
        }

        if (GUI.Button(new Rect(0, buttonHeight * 2 + 2, buttonWidth, buttonHeight), "Exit"))
        {
            Application.Quit();
        }

        GUI.EndGroup();
    }

    private void drawMoreInfo()
    {
        GUI.skin = skin;
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
        // The group starts 5 pixels down, so every position inside it, including the Back button's
        // 25, is shifted by that much.
        GUI.BeginGroup(new Rect(0, 5, Screen.width, Screen.height));
        if (GUI.Button(new Rect((Screen.width / 2 - buttonWidth / 2), 25, buttonWidth, buttonHeight), "Back"))
        {
            this.currentMenu = MenuElements.Main;
        }

        // The label fills the whole group, and custom style 1 decides where the text sits. The
        // Back button is drawn before it.
        GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "Thank you for playing Fight Pub: The DEMO. We hope you have won \r\nthe fight with one of our not-so-nice customers. We are deeply sorry for the trouble he caused.\r\nUnfortunately he is not the only one and it seems our bartender is not man enough to deal with those troublemakers.\r\nClick the button below, to follow us on twitter and find out how to help the local pub community!", skin.customStyles[1]);

        if (GUI.Button(new Rect((Screen.width / 2 - buttonWidth / 2), Screen.height - buttonHeight - 25, buttonWidth, buttonHeight), "Go to twitter"))
        {
            Application.OpenURL("https://social.example/studio_page");
        }

        GUI.EndGroup();
    }

    private void drawSettings()
    {
        // Three fixed rows plus one per quality level, at 55 pixels per row, set the height of the
        // group and box.
        GUI.BeginGroup(new Rect(Screen.width / 2 - 150, 50, 350, 55 * (3 + QualitySettings.names.Length)));

        GUI.Box(new Rect(0, 0, 300, 55 * (3 + QualitySettings.names.Length)), "Settings");

        if (GUI.Button(new Rect(5, 20, 290, 50), "Back"))
        {
            this.currentMenu = MenuElements.Main;
        }

        string toggleLabel = string.Empty;

        // The label comes from the stored preference on every pass, not from the live
        // AudioListener.pause value.
        if (PlayerPrefs.GetInt("mute") == 1)
        {
            toggleLabel = "UnMute";
        }
        else
        {
            toggleLabel = "Mute";
        }
        if (GUI.Button(new Rect(5, 80, 290, 50), toggleLabel))
        {
            // The pause state is flipped first, and then the new state is stored as 1 or 0. This
            // keeps "mute" in step with the listener.
            AudioListener.pause = !AudioListener.pause;

            if (AudioListener.pause)
            {
                PlayerPrefs.SetInt("mute", 1);
            }
            else
            {
                PlayerPrefs.SetInt("mute", 0);
            }
        }

        GUI.Label(new Rect(5, 135, 290, 50), "Quality:");

        string[] names = QualitySettings.names;
        for (int i = 0; i < names.Length; i++)
        {
            // Quality buttons are spaced 55 pixels apart, so level i = 2 sits at y = 265. A click
            // stores the index under "quality_settings" and applies it at once.
            if (GUI.Button(new Rect(5, 155 + 55 * i, 290, 50), names[i]))
            {
                PlayerPrefs.SetInt("quality_settings", i);
                QualitySettings.SetQualityLevel(i);
            }
        }
        GUI.EndGroup();
    }

    private void drawProfile()
    {
        GUI.BeginGroup(new Rect(Screen.width / 2 - 150, 50, 350, 55 * (3 + QualitySettings.names.Length)));

        // The box is only tall enough for the Back button and the four 24-pixel labels below it.
        GUI.Box(new Rect(0, 0, 300, 55 * 3 + 5), "Player profile");

        if (GUI.Button(new Rect(5, 20, 290, 50), "Back"))
        {
            this.currentMenu = MenuElements.Main;
        }

        // These labels show the values cached in Start.
        GUI.Label(new Rect(5, 75, 290, 24), availableMoney.ToString() + "$ in your wallet");
        GUI.Label(new Rect(5, 99, 290, 24), "Health: " + playerStats.Health.ToString());
        GUI.Label(new Rect(5, 123, 290, 24), "Stamina: " + playerStats.Stamina.ToString());
        GUI.Label(new Rect(5, 147, 290, 24), "Deal damage: " + playerStats.DealDamage.ToString());

        GUI.EndGroup();
    }
}

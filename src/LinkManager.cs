/*
 * Opens external links for menu buttons and adjusts branding to the page address the game runs
 * under. Start records that address, hides the logo objects on one hosting portal and shows the y8
 * object only when the address contains its domain. Every click handler except Y8 returns without
 * opening anything when the address matches one of its blocked hosts.
 */
using UnityEngine;
public class LinkManager : ALRORIOSingleton<LinkManager>
{

    public string MoreGamesURL;
    public string MoreGamesURLios;
    public string MoreGamesURLandroid;
    public string PreloaderURL;
    public string LogoURL;
    public string LoadingScreenURL;
    public string FaceBookURL;
    public string TwitterURL;
    public string Y8URL;
    public string TaldeMexURL;
    public string currentURL;
    [Tooltip("This is the link that the player will be re-directed too IF the press yes, check code for an example")]
    public string RateURLandroid;
    [Tooltip("This is the link that the player will be re-directed too IF the press yes")]
    public string RateURLios;
    public GameObject y8;
    public GameObject[] BratalinLogos;

    void Start()
    {
        // currentURL is only a copy; every check below reads Application.absoluteURL directly.
        currentURL = Application.absoluteURL;
        //hide the logos when hosted on flashgamelicense.com
        if (Application.absoluteURL.Contains("http://www.flashgamelicense.com") || Application.absoluteURL.Contains("https://www.flashgamelicense.com"))
        {
            // Both the http and https forms are tested because Contains matches the literal text,
            // scheme included.
            foreach (GameObject go in BratalinLogos)
            {
                go.SetActive(false);
            }
        }

        //ignore this - its just for showing weather the game is hosted on y8.com or not.
        if (!y8)
        {
            Debug.LogWarning("y8 lgame object not set");
        }
        else
        {
            // The y8 object is switched explicitly either way, so its starting state in the scene
            // does not matter.
            if (Application.absoluteURL.Contains("y8.com"))
                y8.SetActive(true);
            else
                y8.SetActive(false);
        }
    }

    public void ClickedLoadingScreen()
    {
        // ClickedLoadingScreen and MoreGames block only this one host. The other guarded handlers
        // also block the portal that hides the logos.
        if (Application.absoluteURL.Contains("shockwave3d.com"))
                 return;

        Application.OpenURL(LoadingScreenURL);
    }

    public void MoreGames()
    {
        if (Application.absoluteURL.Contains("shockwave3d.com"))
                 return;

        // Opens the Android more-games link on every platform; MoreGamesURL and MoreGamesURLios
        // are not read here.
        Application.OpenURL(MoreGamesURLandroid);
    }

    public void Preloader()
    {
        if (Application.absoluteURL.Contains("shockwave3d.com") || Application.absoluteURL.Contains("https://www.flashgamelicense.com") || Application.absoluteURL.Contains("http://www.flashgamelicense.com"))
                 return;

        Application.OpenURL(PreloaderURL);
    }
    public void ClickedLogo()
    {
        if (Application.absoluteURL.Contains("shockwave3d.com") || Application.absoluteURL.Contains("https://www.flashgamelicense.com") || Application.absoluteURL.Contains("http://www.flashgamelicense.com"))
                 return;

        Application.OpenURL(LogoURL);
    }

    public void ClickedFaceBook()
    {
        if (Application.absoluteURL.Contains("shockwave3d.com") || Application.absoluteURL.Contains("https://www.flashgamelicense.com") || Application.absoluteURL.Contains("http://www.flashgamelicense.com"))
                 return;

        Application.OpenURL(FaceBookURL);
    }
    public void ClickedTwitter()
    {
        if (Application.absoluteURL.Contains("shockwave3d.com") || Application.absoluteURL.Contains("https://www.flashgamelicense.com") || Application.absoluteURL.Contains("http://www.flashgamelicense.com"))
                 return;

        Application.OpenURL(TwitterURL);
    }
    public void Y8()
    {
        // Y8 has no host check, so it opens whatever the page address is.
        Application.OpenURL(Y8URL);
    }
}

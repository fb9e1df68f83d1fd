/*
 * One entry in a list of links: LoadItem sets its texts, link and icon name, then Start shows the
 * icon, downloaded when the name contains http and otherwise loaded from Resources. Clicking opens
 * the link and logs the title.
 */
using SmartLocalization;
using UnityEngine;
using System.Collections;

public class MoreBox : MonoBehaviour
{
    public UITexture TexIcon;
    public UILabel LblTitle;
    public UILabel LblDescription;
    public string Url;
    string iconName = string.Empty;

    // Use this for initialization
    void Start()
    {
        // LoadItem must run before Start, since the icon name is read only here; an empty name
        // leaves the texture unchanged.
        if (!string.IsNullOrEmpty(iconName))
        {
            if (iconName.Contains("http"))
			{
				StartCoroutine(LoadIcon(iconName));
			}
			else
			{
                TexIcon.mainTexture = (Texture2D)Resources.Load(string.Format("Menu/More/{0}", iconName));
			}
        }
    }

    public void LoadItem(string iconName, string title, string description, string url = "http://www.gamestudio.example")
    {
        this.iconName = iconName;
        LblTitle.text = title;
        LblDescription.text = description;
        Url = url;
    }

    IEnumerator LoadIcon(string icon)
    {
        WWW www = new WWW(icon);
        yield return www;

        // If the download fails, the texture keeps its earlier value.
        if (string.IsNullOrEmpty(www.error))
        {
            TexIcon.mainTexture = www.texture;
        }
        www.Dispose();
    }

    public void ItemClick()
    {
        Application.OpenURL(Url);
		// Spaces in the title become underscores, so My Game is sent as My_Game.
		RAnalytics.DesignEvents("MAINMORE", "Choose", LblTitle.text.Replace(" ", "_"), null, null);
    }
}

/*
 * Shows a loading panel, fetches the cloud book named by bookId and lists the rows of its
 * "characters" sheet in a text field. The panel is hidden when the ad layer reports that loading
 * has ended. UpdateData fetches the book again through the same callback, and Restart reloads
 * scene index 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TestAds : MonoBehaviour
{
    [System.Serializable] public class CharInfo
    {
        public string name;
        public int age;
        public float health;
    }

    [SerializeField] GameObject loadingPanel;
    [SerializeField] Text statusText, charText;
    [SerializeField] string bookId;

    private void Start()
    {
        loadingPanel.SetActive(true);

        GBNCloud.FetchBook(bookId, OnLoad);

        GBNHZinit.AddOnLoadListener(OnAdsLoad);
    }

    private void OnDestroy()
    {
        // Unregisters the listener added in Start, so that a destroyed component is not called
        // back.
        GBNHZinit.RemoveOnLoadListener(OnAdsLoad);
    }

    void OnAdsLoad(bool ok)
    {
        // The ok flag is ignored, so the panel hides whether or not the ads loaded.
        loadingPanel.SetActive(false);
    }

    void OnLoad(string id, bool success)
    {
        if (success && id == bookId)
        {
            CharInfo[] chars = GBNCloud.ReadSheet<CharInfo>(bookId, "characters");
            // Cleared first so that a second fetch replaces the list instead of appending to it.
            charText.text = string.Empty;
            for (int i = 0; i < chars.Length; i++)
            {
                // Each row reads "index - name (age) health", with the health value in red through
                // rich-text tags.
                charText.text += i + " - " + chars[i].name + " (" + chars[i].age + ") <color=red>" + chars[i].health + "</color>\n";
            }
        }
        else
        {
            // Also shown when a successful result arrives for a different book id.
            charText.text = "Не удалось подключиться к облаку";
        }
    }

    public void UpdateData()
    {
        GBNCloud.FetchBook(bookId, OnLoad);
    }

    public void Restart()
    {
        SceneManager.LoadScene(0);
    }
}

/*
 * Reads a URL from PlayerPrefs at Start. One button opens that URL, stores 1 under its own
 * PlayerPrefs key and hides obj, while the other button only hides obj.
 */
using UnityEngine;

public class Review : MonoBehaviour
{
    [SerializeField]
    private GameObject obj;

    private string url;

    private void Start()
    {
        url = PlayerPrefs.GetString("reviewurl");
    }

    public void OnReview()
    {
        PlayerPrefs.SetInt("レビュー", 1);
        Application.OpenURL(url);
        obj.SetActive(false);
    }

    public void OnLaterReview()
    {
        obj.SetActive(false);
    }
}

using UnityEngine;

/// <summary>
/// The busy indicator over the UI, with an optional line of text.
/// </summary>
public class LoadingPanel : MonoBehaviour
{
    public UILabel txtContent;

    public void Show(string content)
    {
        if (txtContent != null)
            txtContent.text = content;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The loading overlay. It stays up until the scene changes.
/// </summary>
public class UILoading : MonoBehaviour
{
    public Text text;

    public static void Show(string message)
    {
        UILoading view = FindObjectOfType<UILoading>();
        view.text.text = message;
        view.text.gameObject.SetActive(true);
    }
}

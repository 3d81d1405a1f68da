using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short message over the scene. The object stays active so Show can find it; only its text is
/// shown and hidden.
/// </summary>
public class UIMessage : MonoBehaviour
{
    public Text text;
    public float showTime = 2f;

    public static void Show(string message)
    {
        UIMessage view = FindObjectOfType<UIMessage>();
        view.text.text = message;
        view.text.gameObject.SetActive(true);
        view.StartCoroutine(view.HideDelayed());
    }

    IEnumerator HideDelayed()
    {
        yield return new WaitForSeconds(showTime);
        text.gameObject.SetActive(false);
    }
}

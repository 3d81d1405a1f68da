using UnityEngine;
using UnityEngine.UI;

public class MessagePanel : MonoBehaviour
{
    public Button btnClose;
    public Text lblMessage;

    public void ShowMessage(string message, bool showCloseButton)
    {
        lblMessage.text = message;
        btnClose.gameObject.SetActive(showCloseButton);
        gameObject.SetActive(true);
    }

    public void OnCloseClicked()
    {
        gameObject.SetActive(false);
    }
}

using UnityEngine;
using UnityEngine.UI;

public class SpeedometerController : MonoBehaviour
{
    public Text label;
    [HideInInspector]
    public float speed;

    void Update()
    {
        label.text = ((int) speed).ToString();
    }
}

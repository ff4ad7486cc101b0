/*
 * Fills the required Text component with the localized string for key whenever SetText is called.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class Localization : MonoBehaviour {

    [SerializeField]
    string key = "Hello World";

    public void SetText()
    {
        GetComponent<Text>().text = LocalizationText.GetText(key);
    }
}

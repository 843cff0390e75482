using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A label that shows one of the game's texts, chosen by id.
/// </summary>
public class TextView : MonoBehaviour
{
    public Text label;

    public void SetCurrentID(int id)
    {
        label.text = MainMenuUICtrl.getContentTxt(id.ToString());
    }
}

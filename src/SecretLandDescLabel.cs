/*
 * Shows a string passed through IDataFill.SetData as the text of one label.
 */
using UnityEngine;

public class SecretLandDescLabel : MonoBehaviour, IDataFill
{
    public UILabel TextLabel;

    public string Text
    {
        set
        {
            TextLabel.text = value;
        }
    }

    public void SetData(object obj)
    {
        Text = (string)obj;
    }
}

/*
 * Drives the rename panel. Confirm sends the label text to ChangeNameWindowController, which must
 * have set Controller before a click. The random button fills both the label and its UIInput with
 * a generated name. The four name-part lists are loaded from text resources on the first random
 * click and dropped in OnDisable, so they are reloaded after the panel is shown again.
 */
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;
using System.Linq;

public class ChangeNameContent : MonoBehaviour
{
    public ButtonBase ConfirmButton;
    public UILabel InputLabel;
    public ButtonBase RandomButton;
    public ChangeNameWindowController Controller;

    UIInput _Input;

    private List<string> _FirstNameList;
    private List<string> _SecondNameList;
    private List<string> _ThirdNameList;
    private List<string> _ForthNameList;

    void Awake()
    {
        UIEventListener.Get(ConfirmButton.gameObject).onClick += OnConfirmBtnClick;
        UIEventListener.Get(RandomButton.gameObject).onClick += OnRandomButtonClick;
        _Input = InputLabel.GetComponent<UIInput>();
    }

    void OnDisable()
    {
        _FirstNameList = null;
        _SecondNameList = null;
        _ThirdNameList = null;
        _ForthNameList = null;
    }

    void OnConfirmBtnClick(GameObject go)
    {
        Controller.SendChangeName(InputLabel.text);
    }

    void OnRandomButtonClick(GameObject go)
    {
        // All four lists are loaded together, so testing the first one is enough. Each resource is
        // split on CRLF line breaks.
        if (_FirstNameList == null)
        {
            TextAsset lib = Resources.Load("Data/RandomFirstName") as TextAsset;
            _FirstNameList = Destiny.Framework.StringHelper.SplitTrim(lib.text, "\r\n").ToList();
            lib = Resources.Load("Data/RandomSecondName") as TextAsset;
            _SecondNameList = Destiny.Framework.StringHelper.SplitTrim(lib.text, "\r\n").ToList();
            lib = Resources.Load("Data/RandomThirdName") as TextAsset;
            _ThirdNameList = Destiny.Framework.StringHelper.SplitTrim(lib.text, "\r\n").ToList();
            lib = Resources.Load("Data/RandomForthName") as TextAsset;
            _ForthNameList = Destiny.Framework.StringHelper.SplitTrim(lib.text, "\r\n").ToList();
        }
        string result = string.Empty;
        // There are two name shapes: three parts from the first, second and third lists, or two
        // parts where each slot picks one of two lists by a further HasChance roll.
        if (MathHelper.HasChance(5000))
        {
            string first = _FirstNameList.Random();
            string second = _SecondNameList.Random();
            string third = _ThirdNameList.Random();
            result = first + second + third;
        }
        else
        {
            string second = MathHelper.HasChance(5000) ? _FirstNameList.Random() : _SecondNameList.Random();
            string forth = MathHelper.HasChance(5000) ? _ThirdNameList.Random() : _ForthNameList.Random();
            result = second + forth;
        }
        InputLabel.text = result;
        // The label and the input are set together, so the text sent on confirm matches what is
        // shown.
        _Input.value = result;
    }

    /// <summary>
    /// 可以关闭的标记
    /// </summary>
    void NotifyAnmFinish()
    {
        Controller.ApplyColliderClose();
    }
}

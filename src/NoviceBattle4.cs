/*
 * Creates the CG3 object on the first frame the main story list reaches index 40; _ShowCG stops it
 * from being created again.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class NoviceBattle4 : MonoBehaviour
{
    private StoryControl _storyControl;

    private bool _ShowCG;

    private GameObject CG;
    void Start()
    {
        _storyControl = StoryManager.Instance.GetMainStoryList();
    }

    void Update()
    {
        if (_storyControl.curIndex == 40&&!_ShowCG)
        {
            _ShowCG = true;
            CG = AssetBundleLoader.getInstance().CreateGameObject("Novice/CG/CG3");
        }
    }
}

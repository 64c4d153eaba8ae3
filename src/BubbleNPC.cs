using Destiny;
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BubbleNPC : MonoBehaviour
{
    public Animator mAnimator;

    public UITexture npcTexture;

    public UILabel npcName;

    public UILabel BubbleText;

    public BoxCollider bgCollider;

    private bool hasBubble;

    private static int InDelay = 5;

    private static int OutDelay = 3;

    private List<ButtonBase> listButtons = new List<ButtonBase>();

    private void Start()
    {
        // Assigning with = replaces any existing click handler on the background; the collider
        // stays off until the bubble plays in.
        UIEventListener.Get(bgCollider.gameObject).onClick = OnButtonsClick;
        bgCollider.enabled = false;
    }

    private void OnDestroy()
    {
        TimerManager.RemoveTask(yieldToIn);
        TimerManager.RemoveTask(toDoOut);
        TimerManager.RemoveTask(delayToCheck);
        RemoveButtonsClick();
    }

    public void Init()
    {
        mAnimator.transform.localScale = Vector3.zero;
    }

    public void Show(string name, string text, string path, int fontsize = 0)
    {
        npcName.text = name;
        BubbleText.text = text;
        if (fontsize > 0)
        {
            BubbleText.fontSize = fontsize;
        }
        renewTexture(path);
        hasBubble = true;
        mAnimator.transform.localScale = Vector3.one;
        yieldToIn();
    }

    private void renewTexture(string npcImg)
    {
        // A missing head image falls back to a fixed default head texture.
        Texture2D texture = TextureLoadManager.GetTexture("HeadImg/" + npcImg);
        if (texture == null)
        {
            Texture2D defaultTexture = TextureLoadManager.GetTexture("HeadImg/U_H_10_Img");
            npcTexture.mainTexture = defaultTexture;
        }
        else
        {
            npcTexture.mainTexture = texture;
        }
    }

    private void yieldToIn()
    {
        TimerManager.RemoveTask(yieldToIn);
        mAnimator.enabled = true;
        mAnimator.Play("In");
        AddButtonsClick();
        bgCollider.enabled = true;
        TimerManager.AddTask(OutDelay, toDoOut);
    }

    private void toDoOut()
    {
        TimerManager.RemoveTask(toDoOut);
        mAnimator.enabled = true;
        mAnimator.Play("Out");
        bgCollider.enabled = false;
        hasBubble = false;
        // Scaling to zero is deferred by one timer unit, letting the Out animation play before the
        // bubble disappears.
        TimerManager.AddTask(1, delayToCheck);
    }

    private void delayToCheck()
    {
        TimerManager.RemoveTask(delayToCheck);
        mAnimator.transform.localScale = Vector3.zero;
    }

    private void AddButtonsClick()
    {
        // Detaches handlers from the stored buttons before the list is replaced.
        RemoveButtonsClick();
        // Collects the ButtonBase objects active in the scene when the bubble shows; buttons
        // created later are not hooked.
        listButtons = Object.FindObjectsOfType<ButtonBase>().ToList();
        for (int i = 0; i < listButtons.Count; i++)
        {
            UIEventListener.Get(listButtons.Get(i).gameObject).onClick += OnButtonsClick;
        }
    }

    private void RemoveButtonsClick()
    {
        for (int i = 0; i < listButtons.Count; i++)
        {
            ButtonBase buttonBase = listButtons.Get(i);
            if (!(buttonBase == null))
            {
                // Buttons whose transform has no parent are skipped and keep the handler.
                if (!(buttonBase.transform.parent == null))
                {
                    UIEventListener.Get(buttonBase.gameObject).onClick -= OnButtonsClick;
                }
            }
        }
    }

    private void OnButtonsClick(GameObject go)
    {
        toDoOut();
    }
}

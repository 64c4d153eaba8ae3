/*
 * Tab component whose constructor, Start and RenewData all have empty bodies.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class FestivalNoticeTab : MonoBehaviour
{
    public FestivalNoticeTab() : base()
    {
    }

    private void Start()
    {
    }

    public void RenewData()
    {

    }
}

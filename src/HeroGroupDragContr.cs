/*
 * Handles dragging a hero between formation positions on top of NGUI's drag-and-drop item. When a
 * drag starts, it records the source position and its hero ID on the dragged object's script and
 * hides the original position. A drop on a position calls that target's OnDragChange with the
 * target position first and the source position second. When the drag ends, the source position is
 * shown again.
 */
using System;
using UnityEngine;

public class HeroGroupDragContr:UIDragDropItem
{
    public Action<int, int> OnDragChange;

    private HeroGroupItemPosition sourceItem;
    /// <summary>
    /// Stays at -1 until a drag records the source hero's ID on this script.
    /// </summary>
    private int heroID = -1;

    protected override void Start()
    {
        base.Start();
    }

    public override void StartDragging()
    {
        base.StartDragging();

        // If the dragged object has no drag script, the drag is stopped at once on the hovered
        // object.
        if ( UICamera.currentTouch.dragged )
        {
            HeroGroupDragContr goScript = UICamera.currentTouch.dragged.GetComponent<HeroGroupDragContr>( );
            if ( goScript != null )
            {
                goScript.sourceItem = base.gameObject.GetComponent<HeroGroupItemPosition>( );
                goScript.heroID = goScript.sourceItem.HeroID;
                NGUITools.SetActive( base.gameObject, false );
            }
            else
            {
                StopDragging( UICamera.hoveredObject );
            }
        }
    }

    protected override void OnDragDropRelease( GameObject surface )
    {
        base.OnDragDropRelease( surface );
        // Drops outside any surface, or on a script whose drag never recorded a source, do
        // nothing.
        if ( surface == null || sourceItem == null )
        {
            return;
        }

        HeroGroupItemPosition surfaceItem = surface.GetComponent<HeroGroupItemPosition>( );
        HeroGroupDragContr dragContr = surface.GetComponent<HeroGroupDragContr>( );
        if ( surfaceItem != null  )
        {
            // A recorded hero ID of 0 ends the drop without a callback.
            if(heroID==0)
                return ;
            if ( dragContr.OnDragChange != null )
            {
                // The callback comes from the drop target's script, with the target position as
                // the first argument and the source position as the second.
                dragContr.OnDragChange( surfaceItem.Position,sourceItem.Position );
            }
        }
    }

    protected override void OnDragEnd()
    {
        base.OnDragEnd( );
        if ( UICamera.currentTouch.dragged )
        {
            HeroGroupDragContr goScript = UICamera.currentTouch.dragged.GetComponent<HeroGroupDragContr>( );
            if ( goScript != null )
            {
                // Shows again the source position that StartDragging hid.
                if (goScript.sourceItem)
                    NGUITools.SetActive(goScript.sourceItem.gameObject, true);
            }
        }
    }


}

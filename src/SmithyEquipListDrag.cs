/*
 * Turns horizontal drags into rotation of a ring of equipment positions. Awake gives each position
 * the shared radius, smoothing and an end callback. NGUI drag messages then rotate every position
 * one step left or right. When a position stops at ForwardDegree, it is reported to the refine
 * content as selected.
 */
using UnityEngine;
using Destiny.Game;
using System.Collections.Generic;
using Destiny.Framework;

public class SmithyEquipListDrag : MonoBehaviour
{
    public List<SmithyRefineEquipPosition> listEquips;

    private SmithyRefineContent refineContent;

    private Vector2 dragLastPoint;
    private Vector2 dragCurrentPoint;
    private Slider dragDirection;

    public int ForwardDegree = 288;
    //角度半径
    public float radius = 100;
    //平滑程度
    public float m_Theta = 0.1f;
    //动画结束
    public static bool isDragEnd;

    void Awake()
    {
        refineContent = GameObject.FindObjectOfType<SmithyRefineContent>();
        for (int i = 0; i < listEquips.Count; i++)
        {
            listEquips[i].radius = radius;
            listEquips[i].m_Theta = m_Theta;
            listEquips[i].OnRotationEnd = OnRotationEnd;
        }
    }

    public void Init()
    {
        for (int i = 0; i < listEquips.Count; i++)
        {
            listEquips[i].InitRotation();
        }
    }

    private void OnDragStart()
    {
        dragLastPoint = UICamera.currentTouch.pos;
        // isDragEnd is static, so every instance shares it while a drag is in progress.
        isDragEnd = false;

    }

    private void OnDrag(Vector2 delta)
    {
        dragCurrentPoint = UICamera.currentTouch.pos;
        // Direction comes from comparing against the previous touch, so an unchanged x counts as
        // left.
        if (dragCurrentPoint.x > dragLastPoint.x)
        {
            dragDirection = Slider.Right;
        }
        else
        {
            dragDirection = Slider.Left;
        }
        dragLastPoint = dragCurrentPoint;

        for (int i = 0; i < listEquips.Count; i++)
        {
            listEquips[i].Rotation(dragDirection);
        }
    }

    private void OnDragEnd()
    {
        for (int i = 0; i < listEquips.Count; i++)
        {
            listEquips[i].RotationEnd(dragDirection);
        }
        isDragEnd = true;
    }

    private void OnRotationEnd(SmithyRefineEquipPosition position)
    {
        if (refineContent == null)
        {
            return;
        }
        // C# % keeps the sign, so a position at -72 degrees gives -72, and -72 + 360 matches the
        // default 288.
        float oddDegree = position.currentDegree % 360;
        if (oddDegree == ForwardDegree || oddDegree + 360 == ForwardDegree)
        {
            refineContent.OnEqiupSelect(position.gameObject);   
        }
    }  
}

using System;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// An equipment slot on the smithy's refine wheel: dragging turns every slot around the circle,
/// and on release each settles on the nearest step and reports where it stopped.
/// </summary>
public class SmithyRefineEquipPosition : MonoBehaviour
{
    public EquipPosition position;
    /// <summary>
    /// Where the slot sits on the wheel at the start, in degrees.
    /// </summary>
    public float initDegree;
    /// <summary>
    /// Degrees between two slots.
    /// </summary>
    public float stepDegree = 72;
    public float radius = 100;
    /// <summary>
    /// Degrees turned per drag sample, as a part of one step.
    /// </summary>
    public float m_Theta = 0.1f;
    public float currentDegree;

    public HeroEquipItem EquipItem;
    public Equip equipData;

    public Action<SmithyRefineEquipPosition> OnRotationEnd;

    public void SetData(Equip_UI equip)
    {
        equipData = equip.Equip;
        EquipItem.SetData(equip);
    }

    public void InitRotation()
    {
        currentDegree = initDegree;
        place();
    }

    public void Rotation(Slider direction)
    {
        currentDegree += (int)direction * stepDegree * m_Theta;
        place();
    }

    public void RotationEnd(Slider direction)
    {
        currentDegree = Mathf.Round(currentDegree / stepDegree) * stepDegree;
        place();
        if (OnRotationEnd != null) OnRotationEnd(this);
    }

    void place()
    {
        float radian = currentDegree * Mathf.Deg2Rad;
        transform.localPosition = new Vector3(radius * Mathf.Cos(radian), radius * Mathf.Sin(radian), 0f);
    }
}

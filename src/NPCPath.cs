/*
 * Describes one NPC walk as a list of PathPoint markers. Their local positions and uniform scale
 * values are cached on Awake. The IsReverse flag flips everything read from it: point order, scale
 * order, the animation state name, and the point the NPC faces. RoomNPCAction clones each path and
 * flips IsReverse on the clone to get the return walk. Clone is a MemberwiseClone, so a clone
 * shares the same lists and PathPoint objects as its source.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Framework;
using System.Linq;

public class NPCPath : MonoBehaviour, System.ICloneable
{
    public string PathName;
    public string ActionName;
    public string ReverseActionName;
    public bool DefaultPath;
    public bool IsReverse;
    public bool IsIngore;
    public List<PathPoint> ListPath;
    public List<PathPoint> ListReversePath;

    private List<Vector3> _scalePath = new List<Vector3>();
    private List<Vector3> _pointPath =new List<Vector3>();

    /// <summary>
    /// Forward reads return the cached list itself. Reverse reads build a new reversed copy on
    /// every call, filling the cache first if it is still empty.
    /// </summary>
    public List<Vector3> Path
    {
        get
        {
            if (!IsReverse)
            {
                return _pointPath;
            }
            else
            {
                if(_pointPath.Count == 0)
                {
                    _getPointPath();
                }

                List<Vector3> _reversePath = new List<Vector3>(_pointPath.ToArray());
                _reversePath.Reverse();
                return _reversePath;
            }
        }
    }

    /// <summary>
    /// Like Path, except the reverse branch does not fill an empty cache.
    /// </summary>
    public List<Vector3> Zoom
    {
        get
        {
            if (!IsReverse)
            {
                return _scalePath;
            }
            else
            {
                List<Vector3> _reversePath = new List<Vector3>(_scalePath.ToArray());
                _reversePath.Reverse();
                return _reversePath;
            }
        }
    }

    public string StateName
    {
        get
        {
            if (!IsReverse)
            {
                return ActionName;
            }
            else
            {
                return ReverseActionName;
            }
        }
    }

    void Awake()
    {
        _getPointPath();
    }

    /// <summary>
    /// Appends to the caches rather than replacing them. A call on an already filled cache would
    /// duplicate every point.
    /// </summary>
    void _getPointPath()
    {
        for (int i = 0; i < ListPath.Count; i++)
        {
            _pointPath.Add(ListPath[i].transform.localPosition);
            _scalePath.Add(new Vector3(ListPath[i].ScaleValue,ListPath[i].ScaleValue, ListPath[i].ScaleValue));
        }
    }

    /// <summary>
    /// Returns the world position of the last point in walking order. RoomNPCAction turns the NPC
    /// toward it while playing. A reversed list of points is built lazily the first time it is
    /// needed.
    /// </summary>
    public Vector3 GetForwardPos()
    {
        if (!IsReverse)
        {
            return ListPath.LastOrDefault().transform.position;
        }
        else
        {
            if(ListReversePath == null || ListReversePath.Count == 0)
            {
                ListReversePath = new List<PathPoint>(ListPath.ToArray());
                ListReversePath.Reverse();
            }
            return ListReversePath.LastOrDefault().transform.position;
        }
    }

    public Vector3 PathPoint(int index)
    {
        return Path[index];
    }

    public Vector3 PathScale(int index)
    {
        return Zoom[index];
    }

    /// <summary>
    /// Both branches read ListPath in stored order. Leg index i, which ends at point i, uses
    /// ListPath[i].Duration in either direction. For a three-point reversed path, leg 1 runs from
    /// stored point 2 to 1 and takes ListPath[1].Duration.
    /// </summary>
    public float GetPartDuration(int index)
    {
        if (IsReverse)
        {
            return ListPath[index].Duration;
        }
        else
        {
            return ListPath[index].Duration;
        }
    }


    /// <summary>
    /// Copies field references only. The clone shares _pointPath and _scalePath, so it reads the
    /// same cached positions.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }
}

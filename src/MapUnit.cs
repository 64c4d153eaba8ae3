using System;
using System.Linq;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// A hero of the gamer's party walking on the zone map: the first one goes where the player taps,
/// each other one follows the unit in front of it. It can show a talk or voice bubble over its head.
/// </summary>
public class MapUnit : MonoBehaviour
{
    public NavMeshAgent playerAgent;
    public MapUnit FrontUnit;
    public int MobID;
    public int Depth;
    public int FollowerID;
    public bool IsFirst;
    public bool HasInitialized;
    public float Speed = 4f;
    public float FollowDistance = 1f;

    public Transform myTransform;
    public bool IsRunning { get; private set; }

    Vector3 _destination;
    Action _onArrive;
    ZoneTalkBubble _talkBubble;
    ZonAudioBubble _audioBubble;

    public MobSource MobData
    {
        get { return SourceCache<MobSource>.GetSource(MobID); }
    }

    /// <summary>
    /// Whether the hero has a greeting line for another hero.
    /// </summary>
    public bool HasGreeting
    {
        get { return MobData != null && MobData.MobSoundList.Any(s => s.Type == SoundTriggerType.Greeting); }
    }

    void Awake()
    {
        myTransform = transform;
    }

    public void StartMove(Vector3 point)
    {
        if (IsFirst)
        {
            ZoneController.CurrentMoveToPosition = point;
        }
        _destination = point;
        _onArrive = null;
        IsRunning = true;
        if (playerAgent != null && playerAgent.enabled)
        {
            playerAgent.SetDestination(point);
        }
    }

    /// <summary>
    /// Walks to a point near something tapped, and calls back on arrival.
    /// </summary>
    public void SetMoveNearClick(Vector3 point, Action onArrive)
    {
        StartMove(point);
        _onArrive = onArrive;
    }

    public void StopMove()
    {
        IsRunning = false;
        _onArrive = null;
        if (playerAgent != null && playerAgent.enabled)
        {
            playerAgent.ResetPath();
        }
    }

    /// <summary>
    /// Turns the unit on the map plane to face a point.
    /// </summary>
    public void Turning(Vector3 position)
    {
        Vector3 direction = position - myTransform.position;
        direction.y = 0f;
        if (direction.sqrMagnitude > 0.0001f)
        {
            myTransform.rotation = Quaternion.LookRotation(direction);
        }
    }

    public void ShowText(string text)
    {
        if (_talkBubble == null)
        {
            _talkBubble = MapHelper.CreateTalkingSprite(myTransform, Depth);
            _talkBubble.transform.AddToUIRoot();
        }
        _talkBubble.SetText(MobData != null ? MobData.Name : string.Empty, text ?? string.Empty);
        _talkBubble.SetPos(MapHelper.GetUIPosFromWoldPos(myTransform.position));
        CancelInvoke("HideText");
        Invoke("HideText", _talkBubble.StayTime);
    }

    /// <summary>
    /// A line of the hero's own, shown in the talk bubble.
    /// </summary>
    public void ShowBubble(string text)
    {
        ShowText(text);
    }

    public void ShowAudioBubble(int type)
    {
        if (_audioBubble == null)
        {
            _audioBubble = MapHelper.CreateAudioBubble(myTransform);
            _audioBubble.transform.AddToUIRoot();
        }
        _audioBubble.Play(type);
        _audioBubble.SetPos(MapHelper.GetUIPosFromWoldPos(myTransform.position));
        CancelInvoke("HideAudio");
        Invoke("HideAudio", _audioBubble.StayTime);
    }

    void HideText()
    {
        _talkBubble.Hide();
    }

    void HideAudio()
    {
        _audioBubble.Hide();
    }

    void Update()
    {
        // A follower keeps its distance behind the unit in front of it.
        if (FrontUnit != null && (FrontUnit.myTransform.position - myTransform.position).magnitude > FollowDistance)
        {
            _destination = FrontUnit.myTransform.position - (FrontUnit.myTransform.position - myTransform.position).normalized * FollowDistance;
            IsRunning = true;
        }
        if (!IsRunning || (playerAgent != null && playerAgent.enabled))
        {
            return;
        }
        Turning(_destination);
        myTransform.position = Vector3.MoveTowards(myTransform.position, _destination, Speed * Time.deltaTime);
        if ((myTransform.position - _destination).sqrMagnitude < 0.0001f)
        {
            IsRunning = false;
            Action onArrive = _onArrive;
            _onArrive = null;
            if (onArrive != null)
            {
                onArrive();
            }
        }
    }

    void OnDestroy()
    {
        if (_talkBubble != null)
        {
            Destroy(_talkBubble.gameObject);
        }
        if (_audioBubble != null)
        {
            Destroy(_audioBubble.gameObject);
        }
    }
}

/*
 * A map marker badge for a guild point that follows a world-space anchor. SetMapPosition binds the
 * anchor and gives it a carving NavMeshObstacle and a SphereCollider. LateUpdate moves the marker
 * to the anchor's UI position each frame. OnDestroy removes both components and clears
 * LocalCache.IsInZoneDrama. A click sends GuildPointQuery, and the matching reply opens the guild
 * point window unless the Association window is already open.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class GuildPointItem : MonoBehaviour {
	#region 成员变量
	public UISprite pointIcon;
	public GameObject goCY88;
	private GuildPointSimpleDisplay _Data;
	[HideInInspector]
	public Transform BindTransform;
	#endregion

	private void Awake()
	{
		ClientNotifier.GetInstance().Bind<GuildPointItem>(this);
		UIEventListener.Get(gameObject).onClick = OnClickGuildFlag;
	}

	private void OnDestroy()
	{
	    ClientNotifier.GetInstance().Unbind<GuildPointItem>(this);

        LocalCache.IsInZoneDrama = false;

        if (BindTransform != null)
		{
			NavMeshObstacle nav = BindTransform.GetComponent<NavMeshObstacle>();
			if (nav != null)
			{
				Destroy(nav);
			}

			SphereCollider col = BindTransform.GetComponent<SphereCollider>();
			if (col != null)
			{
				Destroy(col);
			}
		}
	}

	private void LateUpdate()
	{
		if (BindTransform != null)
		{
			Vector3 uiPos = MapHelper.GetUIPosFromWoldPos(BindTransform.position);
			if (uiPos != transform.position)
			{
				// Places the marker 0.17 units to the right of the anchor's UI position.
				transform.position = uiPos + new Vector3(0.17f, 0.00f, 0f);
			}
		}
	}

	public void SetPointData(GuildPointSimpleDisplay source)
	{
		this._Data = source;
		var icon = "GuildBadge_" + source.Icon;
		pointIcon.SetIcon(icon,"GuildBadgeLight2");
		// The second SetIcon argument is the fallback sprite. goCY88 is shown when the badge ended
		// up as that fallback.
		goCY88.SetActive(pointIcon.spriteName == "GuildBadgeLight2");
	}

	public void SetMapPosition(MapPositionTag target)
	{
		BindTransform = target.transform;
		NavMeshObstacle obstacle = BindTransform.GetComponent<NavMeshObstacle>();
		if (obstacle == null)
		{
			obstacle = BindTransform.gameObject.AddComponent<NavMeshObstacle>();
		}
		// A carving capsule of radius 1.1 cuts the anchor out of the navmesh, slightly wider than
		// the radius-1 collider added below. The anchor's layer is changed to UI.
		obstacle.carving = true;
		obstacle.shape = NavMeshObstacleShape.Capsule;
		obstacle.radius = 1.1f;
		obstacle.gameObject.layer = Layer.UI;
		SphereCollider collider = BindTransform.GetComponent<SphereCollider>();
		if (collider == null)
		{
			collider = BindTransform.gameObject.AddComponent<SphereCollider>();
		}
		collider.radius =1f;
    }

	private void OnClickGuildFlag(GameObject go)
	{
		if (_Data == null)
		{
			return;
		}
		// Clicks are ignored before the gamer has been created, during a zone drama, and during a
		// dialog.
		if (!LocalCache.Gamer.HasCreated)
		{
			return;
		}

		if (ZoneController.Instance.ZoneContent.IsInDrama)
		{
			return;
		}
		if (ZoneController.Instance.ZoneContent.IsInDialog)
		{
			return;
		}

		// Small pop feedback: scales up to 1.1 over 0.15 s, then back to 1 over 0.1 s.
		TweenScale.Begin(go, 0.15f, Vector3.one * 1.1f).SetOnFinished(() =>
		{
			TweenScale.Begin(go, 0.1f, Vector3.one * 1.0f);
		});

		ClientHelper.SendRequest(this, GameRequestType.GuildPointQuery, _Data.GuildPointID);
	}

    [Observer(GameLogType.GuildPointQuery)]
    public void GuildPointQuery(GameEvent e)
    {
        if (WindowManager.IsWindowOpened(WindowType.Association))
        {
            return;
        }
        var display = e.getArgs()[0] as GuildPointDisplay;
        // Every marker receives this notification, so only the marker whose point ID matches the
        // reply opens the window.
        if (_Data != null && display != null && display.PointID == _Data.GuildPointID)
        {
            WindowManager.OpenWindow(WindowType.GuildPointWindow, false, display);
        }
    }
}

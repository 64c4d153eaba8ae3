/*
 * Lets the player drag a battle item onto the terrain. Drag start creates the item from
 * BattleItemType through ItemFactory. Each drag event raycasts the mouse against the Terrain layer
 * and moves the item to the hit x and z while keeping its height. Drag end dispatches a DropItem
 * event carrying the item's name to the Item category. OperationListener is disabled while
 * hovering or dragging, and nothing happens in Story state.
 */
using Destiny.Framework;
using UnityEngine;
using Destiny.Game;

public class ItemDragController : MonoBehaviour
{
    public BattleItemType BattleItemType;

    private Transform curTowerTrans;

    private LayerMask mask;

    private Vector3 hitPoint;
    private Ray ray;
    private RaycastHit hit;
    private bool isDraging;

    void Awake()
    {
        init();
    }

    void init()
    {
        mask = 1 << Layer.Terrain;
        // Awake forces Artillery, replacing any value set on the component beforehand.
        BattleItemType = BattleItemType.Artillery;
    }
    void OnHover(bool isOver)
    {
        if (isOver)
        {
            OperationListener.isEnabled = false;
        }
        else if (!isDraging)
        {
            OperationListener.isEnabled = true;
        }
    }
    void OnDragStart()
    {
        if (GameControl.Instance.state == GameState.Story)
            return;
        isDraging = true;
        OperationListener.isEnabled = false;
        CreateItem();
    }

    void OnDrag(Vector2 vec)
    {
        if (GameControl.Instance.state == GameState.Story || curTowerTrans == null)
            return;
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit, 99, mask))
        {
            hitPoint = hit.point;
            curTowerTrans.position = new Vector3(hitPoint.x, curTowerTrans.position.y, hitPoint.z);
        }
    }

    void OnDragEnd()
    {
        if (GameControl.Instance.state == GameState.Story)
            return;
        // If the drag began in Story mode, no item was created and there is nothing to drop.
        if (curTowerTrans == null)
            return;
        BattleFacade.GetInstance().DispatchEvent(new BattleEvent(BattleEventEnum.DropItem, curTowerTrans.name), FacadeCategoryEnum.Item);
        curTowerTrans = null;
        isDraging = false;
        OperationListener.isEnabled = true;
    }

    void CreateItem()
    {
        curTowerTrans = ItemFactory.CreateItem(BattleItemType).transform;
    }
}

/*
 * Handles a zone map chest. SetData stores the chest's data and callback and sets its pose. Update
 * turns a mouse release over the chest's collider into OnClick, which passes the chest id to the
 * callback when the chest opens by touch.
 */
using Destiny;
using Destiny.Game;
using UnityEngine;

public class ZoneMapChest : MonoBehaviour,IMapChest {
    public GameObject Effect_Open;
    public Animator animator;
    private System.Action<int> _Action;

    private MapChestSource Data;

    private BoxCollider cllider;


    void Awake() {
        cllider = GetComponent<BoxCollider>();
    }

    public void SetData(MapChestSource data,System.Action<int> action) {
        _Action = action;

        Data = data;
        Refresh();
    }

    void Update() {
       
        
        // Acts on the release of the left button, and only when the pointer isn't over NGUI
        // widgets.
        if (!Input.GetMouseButtonUp(0))
        {
            return;
        }
            
        if (UICamera.isOverUI)
        {
            return;
        }

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (!Physics.Raycast(ray, out hit)) {
            return;
        }

        // Only the nearest collider hit counts, so any collider in front of the chest takes the
        // click.
        if (hit.collider == cllider) {
            OnClick();
        }
    }



    public void OnClick() {
        // Each guard drops the click: no data, chest already opened, open type other than Touch,
        // or tutorial running.
        if(Data == null) {
            return;
        }

        if(MapHelper.HasMapChestOpened(Data.MapChestID)) {
            return;
        }

        if(Data.OpenType != MapChestOpenType.Touch) {
            return;
        }

        if (NoviceManager.InNovice()) {
            return;
        }

        _Action(Data.MapChestID);
    }


    public void SetOpen() {
        animator.Play("Idle");
        Effect_Open.SetActive(false);
    }

    public void SetClosed() {
        // Starts Open at normalized time 1, showing its last frame.
        animator.Play("Open",0,1f);
        Effect_Open.SetActive(false);
    }

    public void PlayOpen() {
        animator.Play("Open");
        Effect_Open.SetActive(true);
    }

    public void Refresh() {
        // Data must be set first, which SetData does before it calls Refresh.
        if (MapHelper.HasMapChestOpened(Data.MapChestID)) {
            SetClosed();
        }else {
            SetOpen();
        }
    }

    public Transform GetTransform() {
        return this.transform;
    }

    public int GetChestID() {
        // Returns 0 while no data has been set.
        return Data != null ? Data.MapChestID : 0;
    }


    void OnOutEnd() {
    }
}

/*
 * Dims the screen with a cover that has a hole over a target UI element, shows an optional pointer
 * and border, and waits for a tap inside the hole. Refresh sets up the cover for a target and
 * turns off other cameras on the Novice layer. Update fades the cover in and narrows the hole onto
 * the target, and it recomputes the target's viewport position and size whenever the target moves
 * or its collider changes. Taps are tested against a click box placed over the hole. A tap on that
 * box posts NoviceEvent, and on the next frame the cover turns the cameras back on and destroys
 * itself. Any exception in Update is logged and ends that frame's work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using Destiny.Core;

[ExecuteInEditMode()]
public class NoviceCover1 : MonoBehaviour
{
    public UIRoot UIRoot; 
    public Renderer Cover;
    public Transform ClickBox;
    public Transform Pointer;
    public UISprite Border;
    float PositionX = 0;
    float PositionY = 0;
    float Width = 0;
    float Height = 0;
    BoxCollider CliderClickBox = null;
    public Camera CurCamera;
    public Transform TargetTransform;
    public BoxCollider TargetCollider;
    public UIPanel _Panel_Border;
    public UIPanel _Panel_Pointer;

    /// <summary>
    /// Cameras this cover turned off; they are turned back on just before the cover is destroyed.
    /// </summary>
    List<Camera> DisableCameras = new List<Camera>();

    /// <summary>
    /// Final cover alpha. The hole narrows to its target size as _Alpha climbs from 0 to this
    /// value.
    /// </summary>
    float _AlphaEnd = 0.4f;

    /// <summary>
    /// Multiplies the click box size. Refresh resets it to 1, so SetColliderScale only has an
    /// effect when called after Refresh.
    /// </summary>
    float colliderScale = 1f;
    public void SetColliderScale(float f)
    {
        colliderScale = f;
    }

    /// <summary>
    /// viewType picks the decorations: 0 shows none, 1 the pointer only, 2 the border only, and any
    /// other value shows both.
    /// </summary>
    public void Refresh(Transform targetTransform, BoxCollider targetCollider, bool _WithNext, int _viewType = 0, bool _NeedClick = true, bool _ShowPointer = true, bool _ShowCover = true)
    {
        SetColliderScale(1f);
        // The target goes onto the shared NoviceManager.MaskForUI instance, not straight into this
        // object's fields.
        NoviceManager.MaskForUI.TargetTransform = targetTransform;
        NoviceManager.MaskForUI.TargetCollider = targetCollider;
        _ShowHide = true;
        gameObject.SetActive(true);
        if (_viewType == 0)
        {
            Border.gameObject.SetActive(false);
            Pointer.gameObject.SetActive(false);
        }
        else if (_viewType == 1)
        {
            Border.gameObject.SetActive(false);
            Pointer.gameObject.SetActive(true);
        }
        else if (_viewType == 2)
        {
            Border.gameObject.SetActive(true);
            Pointer.gameObject.SetActive(false);
        }
        else
        {
            Border.gameObject.SetActive(true);
            Pointer.gameObject.SetActive(true);
        }
        // Moves the decorations off screen and sets _LastPosition to the same far value. The next
        // Update then sees a change and recomputes the layout, unless the target sits exactly
        // there.
        Pointer.transform.localPosition = new Vector3(-10000, 0, 0);
        Border.transform.localPosition = new Vector3(-10000, 0, 0);
        _LastPosition = new Vector3(-10000, 0, 0);
        _Panel_Border.alpha = 0;
        _Panel_Pointer.alpha = 0;
        _Alpha1 = 0;
        if (_NeedClick)
        {
            _Enable = true;
        }
        else
        {
            // When no click is needed, the step is completed at once by posting NoviceEvent, and
            // the cover ignores taps.
            _Enable = false;
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
        if (_ShowPointer)
        {
            _Panel_Pointer.gameObject.SetActive(true);
        }
        else
        {
            _Panel_Pointer.gameObject.SetActive(false);
        }
        Cover.enabled = _ShowCover;
        ClickBox.gameObject.SetActive(false);

        //禁用干扰的相机
        List<Camera> cameras = Camera.allCameras.Where(a => a.gameObject.layer == Layer.Novice && a != CurCamera).ToList();
        // Novice-layer cameras other than CurCamera are turned off and remembered without
        // duplicates. Update repeats this every frame to catch cameras that were turned on later.
        for (int Index = 0; Index < cameras.Count; Index++)
        {
            cameras[Index].enabled = false;
            if (!DisableCameras.Contains(cameras[Index]))
            {
                DisableCameras.Add(cameras[Index]);
            }
        }
       
        UIRoot root = global::UIRoot.list.FirstOrDefault();
        if (root != null)
        {
            // Makes the cover 1334 units tall and widens it to the camera's aspect ratio; a
            // 1920x1080 rect gives 1920/1080*1334, about 2371.6. The root is used only as a
            // presence check.
            Cover.transform.localScale = new Vector3(CurCamera.pixelRect.width / CurCamera.pixelRect.height * 1334f, 1334f);
        }
    }
    /// <summary>
    /// Positions are viewport fractions, so a value outside 0 to 1 on either axis is off screen.
    /// </summary>
    public bool IsOutScreen()
    {

        return (PositionX < 0 || PositionX > 1 || PositionY < 0 || PositionY > 1);
    }
    void Start()
    {
        CliderClickBox = ClickBox.GetComponent<BoxCollider>();
        GameObject.DontDestroyOnLoad(this.gameObject);
        // The cover starts out fully transparent on the shared material.
        Cover.sharedMaterial.SetFloat("_Alpha", 0);
        Cover.sharedMaterial.SetFloat("_Value", 0.01f);
        _Panel_Border.alpha = 0;
        _Panel_Pointer.alpha = 0;
        _Alpha1 = 0;
    }
    bool _ShowHide = false;
    float _Alpha = 0;
    float _Alpha1 = 0;
    /// <summary>
    /// Nothing shown here changes it, so it stays 1 and leaves heights unscaled.
    /// </summary>
    float _PlatformScale = 1;
    bool _Enable = false;

    Vector3 _LastPosition;
    Vector3 _LastColliderSize;
    Vector3 _LastColliderCenter;

    void Update()
    {
        try
        {
            List<Camera> cameras = Camera.allCameras.Where(a => a != null && a.gameObject.layer == Layer.Novice && a != CurCamera).ToList();
            for (int Index = 0; Index < cameras.Count; Index++)
            {
                cameras[Index].enabled = false;
                if (!DisableCameras.Contains(cameras[Index]))
                {
                    DisableCameras.Add(cameras[Index]);
                }
            }

            if (_Enable && Input.GetButtonDown("Fire1"))
            {
                //进行Hit测试，如果击中场景物体
                Ray ray = CurCamera.ScreenPointToRay(Input.mousePosition);

                RaycastHit hit;
                // A tap counts only if the first collider the ray hits within 100 units is the
                // click box.
                if (Physics.Raycast(ray, out hit, 100))
                {
                    if (hit.collider == CliderClickBox)
                    {
                        _ShowHide = false;
                        _Enable = false;
                        // Widening the hole to 1.5 and moving the pointer away remove the
                        // highlight for the last frame before teardown.
                        Cover.material.SetFloat("_Width", 1.5f);
                        Cover.material.SetFloat("_Height", 1.5f * _PlatformScale);
                        Pointer.position = new Vector3(-1000, 0, 0);

                        GameEvent evt = new GameEvent();
                        // NoviceEvent moves the controller to its next step, and NoviceTalkHide is
                        // posted with the same event object.
                        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, evt);
                        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceTalkHide, evt);
                    }
                }
            }
            // The fade-in adds 0.05 per frame and reaches 0.4 in about eight frames. The hole
            // width moves linearly from 2.5 to Width: with Width 0.2 and _Alpha 0.2 it is 2.5 -
            // 2.3 * 0.5 = 1.35. The height is the width times 750/1334.
            if (_ShowHide && _Alpha < _AlphaEnd)
            {
                _Alpha += 0.05f;
                Cover.material.SetFloat("_Alpha", _Alpha);
                Cover.material.SetFloat("_Width", 2.5f - (2.5f - Width) * _Alpha / _AlphaEnd);
                Cover.material.SetFloat("_Height", (2.5f - (2.5f - Width) * _Alpha / _AlphaEnd) * 750f / 1334f * _PlatformScale);
            }
            else if ((!_ShowHide) && _Alpha > 0)
            {
                // _Alpha is set to 0 just above, so teardown runs on the first frame after hiding:
                // the object is deactivated, the remembered cameras are turned back on, and the
                // cover is destroyed.
                _Alpha = 0;
                Cover.material.SetFloat("_Alpha", _Alpha);
                Cover.material.SetFloat("_Width", 2.5f);
                Cover.material.SetFloat("_Height", 2.5f * _PlatformScale);
                if (_Alpha <= 0)
                {
                    this.gameObject.SetActive(false);
                    //启用干扰的相机
                    for (int Index = 0; Index < DisableCameras.Count; Index++)
                    {
                        if (DisableCameras[Index] != null)
                        {
                            DisableCameras[Index].enabled = true;
                        }
                    }
                    GameObject.Destroy(this.gameObject);
                    return;
                }
            }
            // The border and pointer panels fade by 0.15 per frame, so fading in from 0 takes
            // seven frames to pass 1.
            if (_ShowHide && _Alpha1 < 1)
            {
                _Alpha1 += 0.15f;
                _Panel_Border.alpha = _Alpha1;
                _Panel_Pointer.alpha = _Alpha1;
            }
            else if ((!_ShowHide) && _Alpha1 > 0)
            {
                _Alpha1 -= 0.15f;
                _Panel_Border.alpha = _Alpha1;
                _Panel_Pointer.alpha = _Alpha1;
            }
            if (TargetTransform == null)
            {
                return;
            }
            // The layout is recomputed only when the target's position, collider size or collider
            // centre changes. TargetCollider must be set whenever TargetTransform is.
            if (_LastPosition == TargetTransform.position && _LastColliderSize == TargetCollider.size && _LastColliderCenter == TargetCollider.center)
            {
                return;
            }
            _LastPosition = TargetTransform.position;
            _LastColliderSize = TargetCollider.size;
            _LastColliderCenter = TargetCollider.center;

            // TransformVector applies the target's rotation and scale to the collider centre,
            // which gives the world point at the middle of the clickable area.
            Vector3 rebaseCenterPosition = _LastPosition + TargetTransform.TransformVector(_LastColliderCenter);

            Vector3 screenPos = rebaseCenterPosition;
            Camera uiCam = GetUICamera();
            screenPos = uiCam.WorldToScreenPoint(screenPos);
            // Screen coordinates from the UI camera become fractions of CurCamera's pixel rect; x
            // 960 in a rect starting at 0 with width 1920 gives 0.5.
            PositionX = (screenPos.x - CurCamera.pixelRect.x) / CurCamera.pixelRect.width;
            // Like X, Y is offset by the camera rect origin.
            PositionY = (screenPos.y - CurCamera.pixelRect.y) / CurCamera.pixelRect.height;
            // Sizes become fractions of the UI root's reference size; a collider 150 wide with
            // manualWidth 750 gives 0.2.
            Width = _LastColliderSize.x / this.UIRoot.manualWidth;
            Height = _LastColliderSize.y / this.UIRoot.activeHeight;
            // The viewport point is turned back into world space relative to CurCamera. The click
            // box, pointer and border are placed there.
            screenPos = CurCamera.ViewportToWorldPoint(new Vector3(PositionX, PositionY, 0));
            screenPos -= CurCamera.transform.position;
            ClickBox.position = new Vector3(screenPos.x, screenPos.y, -1f);
            ClickBox.gameObject.SetActive(true);
            Pointer.position = new Vector3(screenPos.x, screenPos.y, 0f);
            CliderClickBox = ClickBox.GetComponent<BoxCollider>();
            ClickBox.transform.localScale = Vector3.one;
           
            // The fractions times the cover's scale give the click box size; with Width 0.2 and a
            // cover about 2371.6 wide, the box is about 474 wide.
            CliderClickBox.size = new Vector3(Width * Cover.transform.localScale.x, Height * Cover.transform.localScale.y, 1) * colliderScale;
            Cover.material.SetFloat("_PosX", PositionX);
            Cover.material.SetFloat("_PosY", PositionY);
            Cover.material.SetFloat("_Width", Width);
            // The hole height comes from Width, not Height, scaled by 750/1334.
            Cover.material.SetFloat("_Height", Width * 750f / 1334f * _PlatformScale);
            // Both sides of the border come from the width fraction times manualWidth.
            Border.width = (int)(Width * this.UIRoot.manualWidth);
            Border.height = (int)(Width * this.UIRoot.manualWidth);
            Border.transform.position = new Vector3(screenPos.x, screenPos.y, 0f);
        }
        catch (Exception ex)
        {
            Logger.Log(ex.ToString());
        }
    }

    /// <summary>
    /// Returns the first camera on the NGUI layer that has a UICamera, or null if none does. The
    /// target is projected with this camera.
    /// </summary>
    Camera GetUICamera()
    {
        Camera[] cameras = Camera.allCameras;
        for (int Index = 0; Index < cameras.Length; Index++)
        {
            if (cameras[Index].gameObject.layer == Layer.NGUI)
            {
                if (cameras[Index].GetComponent<UICamera>() != null)
                {
                    return cameras[Index];
                }
            }
        }
        return null;
    }
}

/*
 * Drives the scene view of a floor-by-floor tower mode. It shows the leader hero's model, fills up
 * to four floor slots around the current floor, and animates each climb with position tweens for
 * the gamer marker, the tower and the background. InitTestData and RenewTestData take in floor
 * data, and a passed battle floor schedules a go-to-next-floor request. GoToNextFloor then sets
 * the new floor and starts the move. Jumps of more than one floor, or moves made once the tower
 * tween has reached its end, first run a frame-counted fade that rebuilds the floors. Floor clicks
 * open lazily created enemy, buff and chest panels, but only while no move is running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class VoidTower : MonoBehaviour
{
    private Destiny.Game.GamerVoidTestData _currentVoidTest;
    /// <summary>
    /// -1 means no floor has been loaded yet, which lets initFloorData tell a first load apart from
    /// a one-floor climb.
    /// </summary>
    private int _curFloor = -1;
    private VoidControl _controller;
    /// <summary>
    /// Set when a move starts and cleared by OnTweenFinished; while it is true, the floor click
    /// handlers do nothing.
    /// </summary>
    bool isMoving;
    /// <summary>
    /// Number of floors crossed by the last GoToNextFloor; a value above 1 forces the fade sequence
    /// and also moves the gamer marker.
    /// </summary>
    int jumpFloor;
    float bgFromPos;
    float bgToPos;
    /// <summary>
    /// Per-floor background offset; InitBGPosition multiplies it by floor numbers to get the
    /// background tween's end points.
    /// </summary>
    float bgMoveFrame;

    public Transform HeroModelParent;
    public ModelDragRoll HeroModelDrag;
    public TweenPosition tpBG;
    public TweenPosition tpTower;
    public TweenPosition tpGamer;
    public List<VoidTowerFloor> ListFloor;
    public List<VoidFloorAction> ListFloorAction;

    /// <summary>
    /// Static and shared: set true whenever data is loaded, left true only while a delayed
    /// next-floor request is pending, and cleared when there is none or when the fade sequence
    /// ends.
    /// </summary>
    public static bool IsTryToNext = true;
    /// <summary>
    /// Loads the hero model, hooks the click callbacks of every floor slot, and registers this
    /// instance in the cache so other code can reach it.
    /// </summary>
    private void Start() {
        renewTeamLeader();
        for (int i = 0; i < ListFloor.Count; i++) {
            VoidTowerFloor t = ListFloor[i];
            t.OnBuffClickAction = onBuffClickAction;
            t.OnEnemyClickAction = onEnemyClickAction;
            t.OnChestClickAction = onChestClickAction;
        }

        // Both tweens report to the same handler, so whichever finishes first ends the move and
        // re-enables floor clicks.
        tpGamer.AddOnFinished(OnTweenFinished);
        tpTower.AddOnFinished(OnTweenFinished);

        VoidTestCache.Instance.VoidTowerInstance = this;
        // Exactly one randomly picked floor action gets HasMouse; every action on a different
        // floor has it turned off.
        VoidFloorAction action = ListFloorAction.Random();
        action.HasMouse = true;
        ListFloorAction.FindAll(t => t.Floor != action.Floor).ForEach(t => t.HasMouse = false);
    }

    public void SetControl(VoidControl control) {
        _controller = control;
    }

    void OnDestroy() {
        // Drops a pending delayed request so it cannot fire after this object is gone.
        TimerManager.RemoveTimeOutDo(yieldToGotoNext);
        VoidTestCache.Instance.VoidTowerInstance = null;
    }
    
    /// <summary>
    /// Returns the tower and gamer tweens to their start and forgets the loaded floor, so the next
    /// load counts as a first load.
    /// </summary>
    public void Reset() {
        _curFloor = -1;
        jumpFloor = 0;

        if (tpGamer != null) {
            tpGamer.ResetToBeginning();
        }

        if (tpTower != null) {
            tpTower.ResetToBeginning();
        }
    }

    /// <summary>
    /// Sets up the view for a floor record. With isInit true, a passed battle floor also schedules
    /// the request that moves on to the next floor.
    /// </summary>
    public void InitTestData(GamerVoidTestData vt, bool isInit = false) {
        IsTryToNext = true;

        _currentVoidTest = vt;
        // On floor 1 the gamer marker starts at the beginning of its tween; on any later floor it
        // is already at the end.
        if (vt.Floor == 1) {
            tpGamer.value = tpGamer.from;
            tpGamer.ResetToBeginning();
        }
        else {
            tpGamer.value = tpGamer.to;
        }

        initFloorData(vt.Floor, false);
        // The request is queued with a delay of 1 through TimerManager; OnDestroy cancels it if
        // the view closes first.
        if (isInit && vt.CurrentTest.HasPassed && vt.CurrentTest.Type == VoidTestFloorType.Battle) {
            TimerManager.AddTimeOutDo(1, yieldToGotoNext);
        }
        else {
            IsTryToNext = false;
        }

        // On the top floor both tweens are pinned to their end values, whatever the branches above
        // chose.
        if (VoidTestCache.Instance.CheckFloorIsTop(vt.Floor)) {
            tpGamer.value = tpGamer.to;
            tpTower.value = tpTower.to;
        }
    }

    /// <summary>
    /// Shows a window of four floors starting one below the given floor, or two below with preMove,
    /// never below 1. Example: floor 7 fills slots with 6 to 9, or 5 to 8 with preMove, while floor
    /// 1 gives 1 to 4.
    /// </summary>
    void initFloorData(int floor, bool preMove = false) {
        int fixedFloor = preMove ? floor - 2 : floor - 1;
        fixedFloor = Math.Max(1, fixedFloor);
        int maxFloor = fixedFloor + 3;
        // Near the top the window is shifted down so that its last slot is one past the maximum.
        // With a maximum of 50 and floor 49, the slots hold 48 to 51.
        if (maxFloor > GlobalVar.VoidTestMaxFloor) {
            if (_currentVoidTest.CurrentTest.HasPassed || _currentVoidTest.Floor == GlobalVar.VoidTestMaxFloor) {
                maxFloor = GlobalVar.VoidTestMaxFloor + 1;
            }
            else {
                maxFloor = GlobalVar.VoidTestMaxFloor + 1;
            }
            fixedFloor = maxFloor - 3;
        }

        for (int i = 0; i < 4; i++) {
            if (ListFloor.Count > i) {
                VoidTowerFloor f = ListFloor.Get(i);
                f.SetData(fixedFloor + i, floor);
            }
        }

        // A move starts only when a floor was already loaded and the new one is exactly one
        // higher; first loads and reloads of the same floor just redraw.
        if (_curFloor != -1 && _curFloor + 1 == floor) {
            goToNext();
        }

        _curFloor = floor;
        InitBGPosition();
    }

    void yieldToGotoNext() {
        // Called by the timer after a passed battle floor; it asks for the next floor, and the
        // resulting move runs through GoToNextFloor.
        ClientHelper.SendRequest(this, GameRequestType.VoidTestGoToNextFloor);
    }

    /// <summary>
    /// Ignores data for any floor other than the one shown, then refreshes that floor's slot and,
    /// for a passed battle floor, schedules the next-floor request.
    /// </summary>
    public void RenewTestData(GamerVoidTestData vt) {
        if (vt.Floor != _curFloor) {
            return;
        }

        var t = ListFloor.Find(t2 => t2.Floor == vt.Floor);
        if (t != null) {
            t.RenewData();
        }

        if (vt.CurrentTest.HasPassed && vt.CurrentTest.Type == VoidTestFloorType.Battle) {
            TimerManager.AddTimeOutDo(1, yieldToGotoNext);
        }
        else {
            IsTryToNext = false;
        }
    }

    /// <summary>
    /// Refreshes the chest panel only if it already exists, so no panel is created just to be
    /// updated.
    /// </summary>
    public void RenewChest() {
        if (_chestContent != null) {
            TreasureContent.RenewData(_currentVoidTest);
        }
    }

    public void RenewBuffContent() {
        if (_buffContent != null) {
            BuffContent.RenewData(_currentVoidTest);
        }
    }

    /// <summary>
    /// The jump length is measured before _curFloor is overwritten. Example: from floor 4 to 7,
    /// jumpFloor is 3, which forces the fade sequence.
    /// </summary>
    public void GoToNextFloor(int floor) {
        ListFloor.ForEach(t => t.RenewFloor(floor));
        jumpFloor = floor - _curFloor;
        _curFloor = floor;
        goToNext();
    }

    /// <summary>
    /// Starts a move: it decides whether a fade is needed, tells listeners the tower is moving, and
    /// leaves the tweening to Update.
    /// </summary>
    void goToNext() {
        // Once the tower tween is at its end it cannot move further, so the fade must reset it
        // first; floor 1 is exempt.
        if (tpTower.value == tpTower.to && _curFloor != 1) {
            needBlackScreen = true;
        }
        if (jumpFloor > 1) {
            needBlackScreen = true;
        }
        // Update reads this flag; while a fade runs, the flag stays set, so the tweens start right
        // after the fade ends.
        isGoToNext = true;
        GameEvent e = new GameEvent();
        e.addArgs(true);
        ClientNotifier.GetInstance().NotifyAll(GameLogType.VoidTestTowerMove, e);
        isMoving = true;
    }

    bool needBlackScreen;
    bool isGoToNext = false;
    int currentFrame = 0;
    bool isWhite = false;
    int fadeOutTurn;
    int fadeInTurn;
    int state = 0;
    /// <summary>
    /// The fade step runs first. Tweens start only when no fade is pending, and the flag is then
    /// cleared so they are enabled once per move.
    /// </summary>
    private void Update() {
        BlackScreenResetPosition();
        if (isGoToNext && !needBlackScreen) {
            // On floors 1 and 2 only the gamer marker moves. Higher floors move the tower instead,
            // and the marker too when more than one floor was crossed.
            if (_curFloor != 1 && _curFloor != 2) {
                tpTower.enabled = true;
                if (jumpFloor > 1) {
                    tpGamer.enabled = true;
                }
            }
            else {
                tpGamer.enabled = true;
            }
            BGMove();
            isGoToNext = false;
        }
    }

    /// <summary>
    /// Fade state machine, one step per frame. It waits about 10 frames, fades out, waits, rebuilds
    /// the floors, fades in, waits, then clears the flags.
    /// </summary>
    private void BlackScreenResetPosition() {
        if (!needBlackScreen) {
            return;
        }
        switch (state) {
            case 0:
                currentFrame++;
                // Both fade lengths are half a second's worth of frames at the target frame rate;
                // at 60 fps that is 30 frames each.
                if (currentFrame > 10) {
                    float t1, t;
                    t1 = t = 0.5f;
                    fadeOutTurn = Mathf.FloorToInt(t * Application.targetFrameRate);
                    float t2, t3;
                    t2 = t3 = 0.5f;
                    fadeInTurn = Mathf.FloorToInt(t3 * Application.targetFrameRate);

                    state = 1;
                }
                break;
            case 1:
                BlackScreen(fadeOutTurn);
                currentFrame = 0;
                state = 2;
                break;
            case 2:
                currentFrame++;
                if (currentFrame > fadeOutTurn) {
                    state = 3;
                }
                break;
            case 3:
            {

                // While the screen is dark, floors and the tower tween are reset so the climb can
                // replay from the tower's start.
                ListFloor.ForEach(t => t.Reset());

                tpTower.value = tpTower.from;
                tpTower.enabled = false;
                tpTower.ResetToBeginning();
                // preMove shifts the window one floor lower, so the floor shown is rebuilt below
                // the new floor. Because _curFloor already equals that floor, no nested move is
                // started.
                initFloorData(_currentVoidTest.Floor, true);
                WhiteScreen(fadeInTurn);
                state = 4;
                currentFrame = 0;
            }
                break;
            // State 4 only holds for one frame before the fade-in wait begins.
            case 4:
                state = 5;
                break;
            case 5:
                currentFrame++;
                if (currentFrame > fadeInTurn) {
                    state = 6;
                }
                break;
            // Ends the sequence and clears needBlackScreen, which lets Update start the pending
            // tweens on the next frame.
            case 6:
                currentFrame = 0;
                state = 0;
                needBlackScreen = false;
                IsTryToNext = false;
                break;
        }

    }

    /// <summary>
    /// Adds a fade-out component to both the scene camera and the NGUI camera; the isWhite
    /// parameter shadows the field of the same name.
    /// </summary>
    public void BlackScreen(int speed = 20, bool isWhite = false) {
        var p1 = _controller.curCamera.gameObject.AddComponent<CameraFadeOut>();
        p1.speed = speed;
        p1.SetWhite(isWhite);

        var p2 = _controller.nguiCamera.gameObject.AddComponent<CameraFadeOut>();
        p2.SetUI();
        p2.SetLayer(Layer.NGUI);
        p2.speed = speed;
        p2.SetWhite(isWhite);
    }

    /// <summary>
    /// Adds fade-in components to both cameras and then removes the fade-out components, so the
    /// view lightens again.
    /// </summary>
    public void WhiteScreen(int speed = 20, bool isWhite = false) {
        var p1 = _controller.curCamera.gameObject.AddComponent<CameraFadeIn>();
        p1.speed = speed;
        p1.SetWhite(isWhite);

        var p2 = _controller.nguiCamera.gameObject.AddComponent<CameraFadeIn>();
        p2.SetWhite(isWhite);
        p2.SetUI();
        p2.SetLayer(Layer.NGUI);
        p2.speed = speed;
        RemoveBlack();

    }

    /// <summary>
    /// The NGUI camera is checked for null here; the scene camera is used without a check.
    /// </summary>
    void RemoveBlack() {
        var p1 = _controller.curCamera.gameObject.GetComponent<CameraFadeOut>();
        if (p1 != null)
            Destroy(p1);
        if (_controller.nguiCamera != null) {
            var p2 = _controller.nguiCamera.GetComponent<CameraFadeOut>();
            if (p2 != null)
                Destroy(p2);
        }
    }

    /// <summary>
    /// Example: with step s and a first slot on floor 5, the background tweens from 5s to 6s.
    /// </summary>
    void InitBGPosition() {
        bgMoveFrame = -680 / GlobalVar.VoidTestMaxFloor;
        int f = ListFloor.FirstOrDefault().Floor;
        tpBG.from.y = bgMoveFrame * f;
        tpBG.to.y = bgMoveFrame * (f + 1);
        tpBG.value = tpBG.from;
    }

    /// <summary>
    /// Plays the background tween once, from the positions set by InitBGPosition.
    /// </summary>
    void BGMove() {
        tpBG.enabled = true;
        tpBG.PlayForward();
    }

    /// <summary>
    /// Opens the enemy panel for the clicked floor; ignored mid-move, like the buff and chest
    /// handlers.
    /// </summary>
    void onEnemyClickAction(int floor) {
        if (isMoving) {
            return;
        }
        UnityHelper.SetGOActive(EnemyContent, true);
        EnemyContent.RenewData(floor);
    }

    void onBuffClickAction() {
        if (isMoving) {
            return;
        }
        UnityHelper.SetGOActive(BuffContent, true);
        BuffContent.RenewData(_currentVoidTest);
    }

    void onChestClickAction() {
        if (isMoving) {
            return;
        }
        UnityHelper.SetGOActive(TreasureContent, true);
        TreasureContent.RenewData(_currentVoidTest);
    }

    /// <summary>
    /// Signals listeners that the move has ended and re-enables floor clicks.
    /// </summary>
    void OnTweenFinished() {
        GameEvent e = new GameEvent();
        e.addArgs(false);
        ClientNotifier.GetInstance().NotifyAll(GameLogType.VoidTestTowerMove, e);
        isMoving = false;
    }

    // ##################### ## CONTENTS ##########################
    private VoidEnemyContent _enemyContent;
    private VoidBuffContent _buffContent;
    private VoidTreasureContent _chestContent;

    /// <summary>
    /// Created on first access and placed under the transform chosen by transWin; the buff and
    /// chest panels work the same way.
    /// </summary>
    public VoidEnemyContent EnemyContent {
        get {
            if (_enemyContent == null) {
                _enemyContent = UnityHelper.CreateContent<VoidEnemyContent>(this, "UI/Components/Void/VoidEnemyContent", transWin);
            }
            return _enemyContent;
        }
    }

    public VoidBuffContent BuffContent {
        get {
            if (_buffContent == null) {
                _buffContent = UnityHelper.CreateContent<VoidBuffContent>(this, "UI/Components/Void/VoidBuffContent", transWin);
            }
            return _buffContent;
        }
    }

    public VoidTreasureContent TreasureContent {
        get {
            if (_chestContent == null) {
                _chestContent = UnityHelper.CreateContent<VoidTreasureContent>(this, "UI/Components/Void/VoidTreasureContent", transWin);
            }
            return _chestContent;
        }
    }

    /// <summary>
    /// Picks the open tower window as parent, falls back to the window root, and returns null when
    /// neither exists.
    /// </summary>
    private Transform transWin {
        get {
            var win = WindowManager._GetOpenedWindow(WindowType.VoidWindow);
            if (win != null) {
                return win.transform;
            }
            if (WindowManager.WinRoot != null) {
                return WindowManager.WinRoot.transform;
            }
            return null;
        }
    }

    //show model
    //===============================================
    private void renewTeamLeader() {
        // Shows the first hero of the Show formation; if there is no hero, the old model is left
        // in place.
        List<int> list = FormationHelper.GetFormationHeroList(LocalCache.Gamer, FormationType.Show);
        Hero hero = HeroHelper.GetHero(LocalCache.Gamer, list.Get(0), false);

        if (hero == null)
        {
            return;
        }

        HideHeroModel();
        // The new model is placed at the parent's origin and gets no outline; its animation list
        // is passed to the drag control, which is then reset.
        GameObject newHero = ModelHelper.CreateModel(hero.Mob.MobID, Vector3.zero, HeroModelParent, Layer.HeroSkill, 0);
        ModelHelper.SetModelOutline(newHero, false);

        List<string> animateList = HeroHelper.GetAnimateNameList(hero.HeroID);

        HeroModelDrag.SetAnimate(animateList);

        HeroModelDrag.Reset();
    }


    /// <summary>
    /// Destroys every model under the parent and zeroes its rotation, logging rather than throwing
    /// any exception.
    /// </summary>
    private void HideHeroModel()
    {
        try
        {
            if (HeroModelParent == null)
            {
                return;
            }

            int childCount = HeroModelParent.childCount;
            // Unity defers Destroy to the end of the frame, so the child count and indexes stay
            // valid for the whole loop.
            for (int i = 0; i < childCount; i++)
            {
                if (HeroModelParent.GetChild(i) != null)
                    Destroy(HeroModelParent.GetChild(i).gameObject);
            }

            if (HeroModelParent != null)
                HeroModelParent.localEulerAngles = Vector3.zero;
        }
        catch (Exception e)
        {
            Logger.Log(e.ToString());
        }
    }
}

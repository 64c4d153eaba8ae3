/*
 * Drives a player avatar in the secret realm. Each controllable frame it walks toward the touch
 * point, or for followers toward a formation anchor, and the formation lead reports its position
 * when a send is pending. Move commands arrive through the MijingMyMove notification, which can
 * also arm a wait so that on arrival the local player fires an item or door trigger. It can also
 * swap the visible model for a mob or fashion model, keep a name plate for other gamers, and show
 * a tomb in place of dead gamers.
 */
using Destiny.Framework;
using UnityEngine;
using Destiny.Core;
using Destiny;
using Destiny.Mijing;

namespace Destiny.Mijing
{
    public class MijingPlayerController : MijingUnitController
    {
        /// <summary>
        /// Followers (non-zero) walk to longFormationDest when it exists and is active. Index 0
        /// walks to touchPoint, and only index 0 sends moves from ControllableUpdate.
        /// </summary>
        private int formationIndex;     //只有0为显示Touch的
        private Vector3 touchPoint = Vector3.zero;
        public Destiny.Game.HPHero Hero;
        /// <summary>
        /// Armed by a move command from an item click; Move then fires the trigger on arrival and
        /// clears this flag.
        /// </summary>
        private bool waitToNear;
        /// <summary>
        /// Item name from the move command, forwarded in the trigger event; empty when the move
        /// targets no item.
        /// </summary>
        private string triggerName;
        private Transform longFormationDest;
        /// <summary>
        /// Arrival tolerance at touchPoint: the command's distance plus this unit's radius, or 0.
        /// </summary>
        private float stopDistance;

        /// <summary>
        /// While true, move commands are ignored, and a remote avatar hides with an effect once it
        /// stands idle.
        /// </summary>
        private bool waitToMoveDoor;

        public HeadPropertyUI headProperty;
        public GameObject Tomb;
        /// <summary>
        /// For a gamer listed as dead, isShow only toggles the tomb, which is first moved to the
        /// avatar, and the avatar itself stays hidden. A living gamer's avatar follows isShow.
        /// </summary>
        public void ShowPlayer(bool isShow)
        {
            if (MijingCache.Instance.ListGamerIDIsDead.Contains(gamerID))
            {
                if(Tomb != null && Tomb.gameObject.activeSelf != isShow)
                {
                    Tomb.transform.position = myTransform.position;
                    Tomb.gameObject.SetActive(isShow);
                }

                if(this.gameObject.activeSelf)
                {
                    this.gameObject.SetActive(false);
                }
            }
            else
            {
                if(this.gameObject.activeSelf != isShow)
                {
                    this.gameObject.SetActive(isShow);
                }
            }
            
        }

        public void SetSendMove()
        {
            bSendMove = true;
        }

        /// <summary>
        /// Call this once before use. It registers the unit for observer events such as
        /// OnMijingMyMove, pins touchPoint to the current position so the unit stands still, and
        /// clears the door wait.
        /// </summary>
        public override void SetData(string strGameID, Destiny.Game.HPHero pHero)
        {
            base.SetData(strGameID, pHero);
            this.Hero = pHero;
            modelEffect = new Destiny.Game.ModelEffectControl(this.transform);

            ClientNotifier.GetInstance().Bind<MijingPlayerController>(this);

            this.SetPosition();
            this.waitToMoveDoor = false;

            ShowOtherPlayerName();
        }

        /// <summary>
        /// Adds a plate at most once, never for the local gamer, and only when the cache holds data
        /// for this gamer; without a plate, DoInUpdate has nothing to refresh.
        /// </summary>
        private void ShowOtherPlayerName()
        {
            if(headProperty != null)
            {
                return;
            }

            if(gamerID == LocalCache.Gamer.GamerID)
            {
                return;
            }

            if(MijingCache.Instance.DictGamerIDToData.ContainsKey(gamerID))
            {
                var data = MijingCache.Instance.DictGamerIDToData[gamerID];
                headProperty = this.gameObject.AddComponent<HeadPropertyUI>();
                headProperty.SetData(MijingCache.Instance.UICamera, MijingUIContainer.Instance.HPSliderPanel.transform, -1, false, data.Name, -1, true);
            }
        }

        /// <summary>
        /// The plate sits on a separate UI panel, so it is hidden explicitly when the avatar is
        /// disabled.
        /// </summary>
        private void OnDisable()
        {
            if(headProperty == null)
            {
                return;
            }

            headProperty.Hide();
        }

        public void ChangeFormationDest(int index, Transform formationDest)
        {
            formationIndex = index;
            longFormationDest = formationDest;
        }

        protected override void DoInUpdate()
        {
            base.DoInUpdate();
            if (headProperty != null && this.gameObject.activeSelf)
            {
                this.headProperty.ShowProperty(1f, string.Empty, -1);
            }
        }

        /// <summary>
        /// Only called in Controllable state. Moving first lets Move raise bSendMove when the unit
        /// stops, so the lead can send its final position in the same frame, provided touch input
        /// is allowed and fromFirstLoad is set.
        /// </summary>
        protected override void ControllableUpdate()
        {
            base.ControllableUpdate();

            MoveReady();
            CheckToSendMessage();

            if (bSendMove && MijingCache.Instance.fromFirstLoad && formationIndex == 0 && MijingCache.Instance.CanTouch)
            {
                SendMoveMessage();
            }
        }

        public void SetWaitToDoor(bool need)
        {
            waitToMoveDoor = need;
        }

        private void CheckToSendMessage()
        {
        }

        public void SetPosition()
        {
            touchPoint = this.transform.position;
        }

        /// <summary>
        /// Followers use a fixed 2-unit tolerance at an active anchor and fall back to touchPoint
        /// when the anchor is missing or hidden; the lead always uses touchPoint.
        /// </summary>
        private void MoveReady()
        {
            if (formationIndex != 0)    //并且不是第一个队员
            {
                if (longFormationDest == null)
                {
                    // The anchor may still be null after this request, hence the second check
                    // below.
                    MijingUnitHelper.ChangeFormationDest(gamerID);
                }

                if (longFormationDest == null)
                {
                    Move(touchPoint, stopDistance);
                }
                else if (longFormationDest.gameObject.activeSelf)
                {
                    Move(longFormationDest.position, 2f);
                }
                else
                {
                    Move(touchPoint, stopDistance);
                }
            }
            else
            {
                Move(touchPoint, stopDistance);
            }
        }

        /// <summary>
        /// After the base step, a local player waiting on an item acts once it is within
        /// stopDistance + 1 of touchPoint; with stopDistance 2.5 it fires at 3.5 or closer.
        /// Followers never fire and only drop the wait when no item is named. A remote avatar
        /// walking to a door plays the effect and hides once it is idle.
        /// </summary>
        protected override void Move(Vector3 vecDest, float stopDistance)
        {
            base.Move(vecDest, stopDistance);

            if (gamerID == LocalCache.Gamer.GamerID)    //是自己
            {
                if (waitToNear)
                {
                    if (formationIndex == 0)    //第一个队员
                    {
                        if (Vector3.Distance(touchPoint, myTransform.position) > stopDistance + 1f)
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(triggerName))  //不是触发事件
                        {
                            waitToNear = false;
                        }
                        return;
                    }
                    
                    MijingUnitHelper.TurnImmediately(vecDest, myTransform);
                    waitToNear = false;
                    animateState = MijingAnimateEnum.Idle;

                    if(bSendMove && MijingCache.Instance.fromFirstLoad)
                    {
                        SendMoveMessage();
                    }

                    TriggerEvent();
                }
            }
            else    //别的玩家
            {
                if (waitToMoveDoor)
                {
                    if (animateState == MijingAnimateEnum.Idle)
                    {
                        MijingEffectFactory.CreateEffect("Region1/Battle/Effect/new/C_M_61_1", myTransform.position, 1);
                        gameObject.SetActive(false);
                        waitToMoveDoor = false;
                    }
                }
            }
        }

        /// <summary>
        /// A door with a target tag in CurrentToTag is a teleporter and goes to TriggerDoor; other
        /// doors and every other event type go to TriggerOther.
        /// </summary>
        private void TriggerEvent()
        {
            var type = MijingCache.Instance.TriggerEventType;
            switch (type)
            {
                case Destiny.Game.MiJingEventType.Door:
                    if (string.IsNullOrEmpty(MijingCache.Instance.CurrentToTag))    //不是传送门
                    {
                        this.TriggerOther();
                    }
                    else    //传送门
                    {
                        this.TriggerDoor();
                    }
                    break;
                default:
                    this.TriggerOther();
                    break;
            }
        }

        /// <summary>
        /// A dead gamer only gets a message. Otherwise touch input is blocked and the avatar hides
        /// with an effect. Item controllers are notified only when ChangeFormationDest returns 0.
        /// </summary>
        private void TriggerDoor()
        {
            if (MijingCache.Instance.DictGamerIDToData.ContainsKey(gamerID))
            {
                var data = MijingCache.Instance.DictGamerIDToData[gamerID];
                if (data.IsDead)
                {
                    UIManager.ShowMessage(this, TextLocation.GetText("T0015"), false);
                    return;
                }
            }

            ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingCannotTouch, null);
            this.gameObject.SetActive(false);
            MijingEffectFactory.CreateEffect("Region1/Battle/Effect/new/C_M_61_1", myTransform.position, 1);
            int result = MijingUnitHelper.ChangeFormationDest(gamerID);
            if (result == 0)
            {
                GameEvent evt = new GameEvent();
                evt.addArgs(triggerName);
                evt.addArgs(myTransform.position);
                ClientNotifier.GetInstance().Notify<MijingItemController>(GameLogType.MijingTriggerItem, evt);
            }
        }

        /// <summary>
        /// Records the local player's transform as LastPos, then tells item controllers which item
        /// was reached and where.
        /// </summary>
        private void TriggerOther()
        {
            if (gamerID == LocalCache.Gamer.GamerID)
            {
                MijingCache.Instance.LastPos = MijingHelper.ChangeTransformToString(myTransform);
            }

            GameEvent evt = new GameEvent();
            evt.addArgs(triggerName);
            evt.addArgs(myTransform.position);
            ClientNotifier.GetInstance().Notify<MijingItemController>(GameLogType.MijingTriggerItem, evt);
        }

        private void OnDestroy()
        {
            ClientNotifier.GetInstance().Unbind<MijingPlayerController>(this);
        }
        /// <summary>
        /// Set by the first SwitchModel; later switches delete the previous replacement instead of
        /// hiding the original again.
        /// </summary>
        private bool hasSwitchModel;

        private Destiny.Game.ModelEffectControl modelEffect;
        //切换模型
        public void SwitchModel(int mobid,int fashionID = 0)
        {
            // Replaces the body with a mob's model, or with a fashion's model when fashionID is
            // non-zero. The loaded model's first child is reparented here as ChangeModel and
            // becomes the animator source.
            if (hasSwitchModel)
            {
                Transform dest = this.transform.FindChild("ChangeModel");
                while (dest != null)
                {
                    GameObject.DestroyImmediate(dest.gameObject);
                    dest = this.transform.FindChild("ChangeModel");
                }
            }
            else
            {
                // Zero scale hides the original model while keeping its components alive.
                this.animator.transform.localScale = Vector3.zero;
            }

            Destiny.Game.MobSource mob = SourceCache<Destiny.Game.MobSource>.GetSource(mobid);

            int currentModelID = 0;   //最后使用的模型ID
 
            Destiny.Game.MobModelSource model = null; //默认怪物的模型
            if (fashionID == 0)
            {
                currentModelID = mob.MobModelID;
                model = SourceCache<Destiny.Game.MobModelSource>.GetSource(currentModelID);
            }
            else
            {
                Destiny.Game.FashionSource fashion = SourceCache<Destiny.Game.FashionSource>.GetSource(fashionID);
                currentModelID = fashion.MobModelID;
                model = SourceCache<Destiny.Game.MobModelSource>.GetSource(fashion.MobModelID);//时装的模型
            }

            string path = model.Model;

            GameObject go = AssetBundleLoader.getInstance().CreateGameObject(path);

            Destiny.Game.ModelHelper.AddWeaponByMobModelSource(model, go, 0, 0);
           
            Transform trans = go.transform.GetChild(0);

            trans.parent = this.transform;
            trans.name = "ChangeModel";
            trans.transform.localPosition = Vector3.zero;
            trans.transform.localRotation = Quaternion.identity;
            this.modelEffect.ShowOrHide_Effects(false);//待机光效隐藏

            // The new model's own role UI is removed, and an existing name plate is pointed at the
            // new Head.
            Transform head = trans.FindChild("Head");
            if (head != null)
            {
                RolePropertyItemUI tempProperty = head.GetComponent<RolePropertyItemUI>();
                GameObject.DestroyImmediate(tempProperty);
            }

            if (this is MijingPlayerController)
            {
                MijingPlayerController controller = this as MijingPlayerController;
                if (controller != null && controller.headProperty != null && controller.headProperty.Head != null)
                {
                    controller.headProperty.Head = head;
                }
            }

            this.animator = trans.GetComponent<AnimatorEx>();
            this.animator.InitByModelID(currentModelID);
            GameObject.DestroyImmediate(go);
            hasSwitchModel = true;
        }

        /// <summary>
        /// Args: 0 destination, 1 stop distance as text, 2 item name, 3 gamer ID, 4 captain flag.
        /// The command is ignored while walking into a door, for other units, and for a local
        /// player who is not captain.
        /// </summary>
        [Observer(GameLogType.MijingMyMove)]
        public void OnMijingMyMove(GameEvent evt)
        {
            if (waitToMoveDoor)
            {
                return;
            }

            string id = evt.GetString(3);
            if (gamerID != id)
                return;

            bool isCaptain = evt.GetBool(4);

            if (isCaptain == false && id == LocalCache.Gamer.GamerID)
            {
                return;
            }

            state = MijingUnitEnum.Controllable;
            touchPoint = evt.GetObj<Vector3>(0);
            string str = evt.GetString(1);
            // Throws if the text is not a number. A positive value adds the radius, so 1.5 with
            // radius 0.5 gives 2; zero or less means walk to the exact point.
            float fstopDistance = float.Parse(str);
            if (fstopDistance > 0)
            {
                stopDistance = fstopDistance + radius;
            }
            else
            {
                stopDistance = 0;
            }
            triggerName = evt.GetString(2);
            // The unit waits for arrival only when the command came from an item click and no item
            // event is already running.
            if (MijingCache.Instance.ClickItem && MijingCache.Instance.IsTriggeringItemEvent == false)
            {
                waitToNear = true;
            }
            else
            {
                waitToNear = false;
            }
        }
    }
}

/*
 * Drives a battle's story scripts as a list of StoryControl objects and routes frame, mob, camera
 * and dialogue events to them. Init puts the steps of the stories named in StoryCombineOrder into
 * one main control at index 0, then adds one control per remaining dialogue id. StartNewStory
 * later appends dynamic controls. Each control gets ChangeStateToStory as a callback with its own
 * index. In the Story game state only the control at curStoryIndex is driven; otherwise every
 * unfinished control is. Clear resets the shared state and nulls the list, and the finish checks
 * then report false until Init runs again.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Destiny.Framework;

namespace Destiny.Game
{
    public class StoryManager
    {
        /// <summary>
        /// Shared single instance; the private constructor prevents other instances.
        /// </summary>
        public static StoryManager Instance = new StoryManager();

        private StoryManager()
        {

        }
        public void Init()
        {
            // In BattleMode 1, StoryPreManager is initialised first, and later receives every step
            // list added here through InitTownData.
            if (BattleCache.GetInstance().BattleMode == 1)
            {
                StoryPreManager.Init();
            }

            InitStoryCombineOrder();

            listStoryControl = new List<StoryControl>();
            StoryControl control = new StoryControl();
            // The main control is added only when the combine order produced steps. Otherwise
            // index 0 goes to the first uncombined dialogue.
            if (listCombine.Count > 0)
            {
                control.init(listCombine, 0, ChangeStateToStory);
                listStoryControl.Add(control);
            }


            if (BattleCache.GetInstance().BattleMode == 1)
            {
                StoryPreManager.InitTownData(listCombine);
            }

            len = BattleCache.GetInstance().CurrentDialogueIDList.Count;
            for (i = 0; i < len; i++)
            {
                // Dialogue ids already merged into the main control are skipped, so no story runs
                // twice. Ids with no StorySource are skipped too.
                if (listCombineStoryID.Contains(BattleCache.GetInstance().CurrentDialogueIDList[i]))
                {
                    continue;
                }
                control = new StoryControl();
                StorySource source = SourceCache<StorySource>.GetSource(BattleCache.GetInstance().CurrentDialogueIDList[i]);
                if (source == null)
                {
                    continue;
                }
                control.init(EffectHelper.Clone(source.StepList, 0), listStoryControl.Count, ChangeStateToStory);
                listStoryControl.Add(control);

                if (BattleCache.GetInstance().BattleMode == 1)
                {
                    StoryPreManager.InitTownData(source.StepList);
                }


            }


            // Resetting doMusic makes the next DoPerFrame set the game state and music again for
            // this Init.
            doMusic = false;
        }

        /// <summary>
        /// Runs its body once per Init. With any controls it enters the Story state, hides all
        /// walls and starts background music; with none it enters the Normal state and shows all
        /// walls.
        /// </summary>
        void StartBGMucis()
        {
            if (doMusic)
            {
                return;
            }

            doMusic = true;

            if (listStoryControl.Count > 0)
            {
                GameControl.Instance.state = GameState.Story;
                UnitContainer.Instance.HideAllWall();
                PlayBGMusic();
            }
            else
            {
                GameControl.Instance.state = GameState.Normal;
                UnitContainer.Instance.ShowAllWall();
            }
        }

        void PlayBGMusic()
        {
            // Nothing plays when the main control's first step is a Global_PlaySound step.
            if (listStoryControl != null && listStoryControl.Count > 0 && listStoryControl[0].listDialogue[0].Type != StepType.Global_PlaySound)
            {
                bool isRandomMap = BattleCache.GetInstance().BattleMode == 1;
                int bgSoundid = 0;
                if (isRandomMap)
                {
                    // In BattleMode 1 the current map's BGM plays only when curMapIndex is inside
                    // BattleMapList; otherwise no music starts.
                    if (BattleCache.GetInstance().CurrentBattleSource != null && BattleCache.GetInstance().CurrentBattleSource.BattleMapList != null && BattleCache.GetInstance().CurrentBattleSource.BattleMapList.Count > BattleCache.GetInstance().curMapIndex)
                    {
                        BattleMap map = BattleCache.GetInstance().CurrentBattleSource.BattleMapList[BattleCache.GetInstance().curMapIndex];
                        GameControl.Instance.MapControl.PlayMapBGM(map);
                    }
                }
                else
                {
                    bool isBoss = false;
                    // In a MiJingBattle, a single Boss spawn is enough to pick from the boss track
                    // list.
                    if (BattleCache.GetInstance().BattleInfo.Type == BattleType.MiJingBattle)
                    {
                        List<MonsterSpawn> list = BattleCache.GetInstance().CurrentBattleSource.MonsterSpawnList;
                        for (int i = 0; i < list.Count; i++)
                        {
                            if (list[i].EliteType == EliteType.Boss)
                            {
                                isBoss = true;
                            }
                        }
                    }
                   
                    List<int> listBGMSound = new List<int>();
                    if (isBoss)
                    {
                        listBGMSound.Add(1256);
                        listBGMSound.Add(1257);
                        listBGMSound.Add(1264);
                        listBGMSound.Add(1280);
                        listBGMSound.Add(1285);
                    }
                    else
                    {
                        listBGMSound.Add(1252);
                        listBGMSound.Add(1253);
                        listBGMSound.Add(1254);
                        listBGMSound.Add(1255);
                    }
                    // One id is picked at random from the chosen list. The > 0 check keeps a zero
                    // pick from being played.
                    bgSoundid = listBGMSound.Random();
                    if (bgSoundid > 0)
                    {
                        SoundManager.Instance.PlayMusicUnique(bgSoundid);
                    }
                
                }
            }
        }

        public Dictionary<FacadeCategoryEnum, int> dicAllMoveCount = new Dictionary<FacadeCategoryEnum, int>();

        public Dictionary<int, int> dicPlayerMoveCount = new Dictionary<int, int>();

        /// <summary>
        /// This class reads only key 0, which BreakMainStoryCircle treats as a step index in the
        /// main control. All four dictionaries are emptied by Clear.
        /// </summary>
        public Dictionary<int, int> dicStoryCircle = new Dictionary<int, int>();

        public Dictionary<int, int> DicWithNextCount = new Dictionary<int, int>();

        public void ResetForceSkip()
        {
            forceSkipTurn = 0;
        }
        const int forceSkipWaitTurn = 90;
        /// <summary>
        /// Controls are only appended to or cleared here, so each keeps the index it was given at
        /// creation.
        /// </summary>
        List<StoryControl> listStoryControl;
        /// <summary>
        /// Set through the ChangeStateToStory callback. Every read checks it against the list count
        /// first.
        /// </summary>
        int curStoryIndex;
        /// <summary>
        /// Shared loop counters used by Init and several per-frame methods.
        /// </summary>
        int len;
        int i;
        /// <summary>
        /// Set by GameFinish; it makes CanDoStep fail until Clear resets it.
        /// </summary>
        bool finish;
        int forceSkipTurn;

        List<Step> listCombine;
        List<int> listCombineStoryID;

        bool doMusic;

        void InitStoryCombineOrder()
        {
            listCombineStoryID = new List<int>();
            listCombine = new List<Step>();
            // StoryCombineOrder holds comma-separated indexes into CurrentDialogueIDList. For
            // "2,0" the steps of the story at index 2 come first, then those of the story at index
            // 0, all in one list. An entry that is not an integer or is out of range throws.
            string storyCombineTxt = BattleCache.GetInstance().CurrentBattleSource.StoryCombineOrder;
            if (string.IsNullOrEmpty(storyCombineTxt))
            {
                return;
            }
            string[] arrayIndex = storyCombineTxt.Split(',');
            int len = arrayIndex.Length;
            StorySource source;
            for (int i = 0; i < len; i++)
            {
                int tempI = int.Parse(arrayIndex[i]);
                int storyID = BattleCache.GetInstance().CurrentDialogueIDList[tempI];
                source = SourceCache<StorySource>.GetSource(storyID);
                if (source == null)
                {
                    continue;
                }
                listCombineStoryID.Add(storyID);
                listCombine.AddRange(EffectHelper.Clone(source.StepList, storyID));
            }
        }
        public bool AllDynamicStoryFinished()
        {
            // Returns false as soon as any dynamic control is unfinished; controls created by Init
            // are not checked.
            int len = listStoryControl.Count;
            for (int i = 0; i < len; i++)
            {
                if (listStoryControl[i].DynamicStory && !listStoryControl[i].isFinish)
                {
                    return false;
                }
            }
            return true;
        }
        public StoryControl StartNewStory(List<Step> steps, bool changeMap = false)
        {
            // An ordinary new story is refused while a teleporter is being entered, and it
            // switches the game to the Story state. A map-change story is refused until all
            // dynamic stories have finished.
            if (!changeMap)
            {
                if (BattleCache.GetInstance().EnterringTeleporter)
                {
                    return null;
                }
                GameControl.Instance.state = GameState.Story;

            }
            else
            {
                if (!AllDynamicStoryFinished())
                {
                    return null;
                }
            }
            StoryControl control = new StoryControl();
            control.DynamicStory = true;
            control.ChangeMapStory = changeMap;
            // The new control's index is the current count, so its ChangeStateToStory callback
            // points curStoryIndex at itself.
            control.SetDialogues(listStoryControl.Count, steps, ChangeStateToStory);
            listStoryControl.Add(control);
            UIContainer.Instance.DialogueContinue.GetStory(control);

            if (BattleCache.GetInstance().BattleMode == 1 && !changeMap)
            {
                BattleHelper.HideNGUI();
            }
            return control;
        }

        public void ReDoMainStory()
        {
            if (listStoryControl != null && listStoryControl.Count > 0 && listStoryControl[0] != null)
            {
                listStoryControl[0].ReDo();
            }
        }

        /// <summary>
        /// In the Story state, steps wait while any drop item exists, and StoryHide.HideUI runs on
        /// each successful check. The finish flag blocks steps in every state, so all getters
        /// return null after GameFinish.
        /// </summary>
        bool CanDoStep()
        {
            bool canDo = true;
            if (GameControl.Instance.state == GameState.Story)
            {
                canDo = !DropItemManager.CheckHasDropItem();
                if (canDo && UIContainer.Instance.StoryHide != null)
                {
                    UIContainer.Instance.StoryHide.HideUI();
                }
            }
            if (finish)
            {
                canDo = false;
            }
            return canDo;
        }

        public void ChangeStoryState()
        {
            if (GameControl.Instance.state != GameState.Story)
            {
                len = listStoryControl.Count;
                // Only outside the Story state; unfinished controls are checked from last to
                // first.
                for (i = len - 1; i >= 0; i--)
                {
                    if (!listStoryControl[i].isFinish)
                    {
                        listStoryControl[i].CheckStory();
                    }
                }
            }

        }

        void Do()
        {
            if (!CanDoStep())
            {
                return;
            }
            if (GameControl.Instance.state == GameState.Story)
            {
                if (curStoryIndex < listStoryControl.Count)
                {
                    listStoryControl[curStoryIndex].Do();
                }
            }
            else
            {
                // Outside the Story state, every unfinished control runs, newest first.
                len = listStoryControl.Count;
                for (i = len - 1; i >= 0; i--)
                {
                    if (!listStoryControl[i].isFinish)
                    {
                        listStoryControl[i].Do();
                    }
                }
            }
        }

        public bool CheckStoryFinish()
        {
            if (listStoryControl == null)
            {
                return false;
            }
            // Empty counts as finished; otherwise only the main control at index 0 decides.
            if (listStoryControl.Count <= 0 || (listStoryControl[0] != null && listStoryControl[0].isFinish))
            {
                return true;
            }
            return false;
        }

        public bool CheckCreateUnitFinish()
        {
            if (listStoryControl == null)
            {
                return false;
            }
            // True when the main control's current step is not a Global_CreateUnit step, or when
            // there are no controls. A null current step gives false.
            if (listStoryControl.Count <= 0 || (listStoryControl[0] != null && listStoryControl[0].curStep != null && listStoryControl[0].curStep.Type != StepType.Global_CreateUnit))
            {
                return true;
            }
            return false;
        }

        public bool CheckAllStoryFinish()
        {
            if (listStoryControl == null)
            {
                return false;
            }
            bool isallfinish = true;
            int len = listStoryControl.Count;
            // Unlike CheckStoryFinish, an empty list reports not finished here.
            if (len <= 0)
            {
                return false;
            }
            for (int i = 0; i < len; i++)
            {

                if (!listStoryControl[i].isFinish)
                {
                    isallfinish = false;
                    break;
                }
            }
            return isallfinish;
        }

        public void ChangeStateToStory(int storyIndex)
        {
            curStoryIndex = storyIndex;
        }

        public void GameFinish()
        {
            finish = true;
        }

        public void BreakMainStoryCircle()
        {
            if (dicStoryCircle.ContainsKey(0))
            {
                // For a recorded step index of 5 the main control jumps to step 6. Nothing happens
                // without a key 0 entry.
                listStoryControl[0].ToStep(dicStoryCircle[0] + 1);
            }
        }

        public void DoPerFrame()
        {
            // Music and state setup runs before the CanDoStep gate, so it happens even while steps
            // are blocked.
            StartBGMucis();
            if (!CanDoStep())
            {
                return;
            }
            Do();
            
            // With StartScreen 3 and a WallRowSpace of 10 the threshold is 2 * 10 - 13 = 7. The
            // town-entry story is requested on every frame the hero's MinPos stays past that
            // threshold.
            if (GameControl.Instance.heroAnchor.MinPos > (BattleCache.GetInstance().StartScreen - 1) * MapFactory.WallRowSpace - 13)
            {
                StoryPreManager.DoEnterTownStory();
            }

            // Do has already run this frame, and the same controls also get their per-frame
            // update.
            if (GameControl.Instance.state == GameState.Story)
            {
                if (curStoryIndex < listStoryControl.Count)
                {
                    listStoryControl[curStoryIndex].DoPerFrame();
                }
            }
            else
            {
                len = listStoryControl.Count;
                for (i = len - 1; i >= 0; i--)
                {
                    if (!listStoryControl[i].isFinish)
                    {
                        listStoryControl[i].DoPerFrame();
                    }
                }
            }
        }

        public void DoFromMob(MobController mob)
        {
            if (!CanDoStep())
            {
                return;
            }
            if (GameControl.Instance.state == GameState.Story)
            {
                if (curStoryIndex < listStoryControl.Count)
                {
                    listStoryControl[curStoryIndex].DoFromMob(mob);
                }
            }
            else
            {
                len = listStoryControl.Count;
                // Unlike Do and DoPerFrame, this goes forward and also passes the mob to finished
                // controls.
                for (i = 0; i < len; i++)
                {
                    listStoryControl[i].DoFromMob(mob);
                }
            }
        }

        public Step GetStepFromMob(MobController mob)
        {
            if (!CanDoStep())
            {
                return null;
            }
            Step step = null;
            if (listStoryControl == null)
            {
                return null;
            }
            // Other players' controllers never trigger steps.
            if (mob is OtherPlayerController)
            {
                return null;
            }
            if (GameControl.Instance.state == GameState.Story)
            {
                if (curStoryIndex < listStoryControl.Count)
                {
                    if (listStoryControl[curStoryIndex] != null)
                    {
                        step = listStoryControl[curStoryIndex].GetStepFromMob(mob);
                    }
                }
            }
            else
            {
                len = listStoryControl.Count;
                // The first control, in index order, that returns a step wins.
                for (i = 0; i < len; i++)
                {
                    if (listStoryControl[i] != null)
                    {
                        step = listStoryControl[i].GetStepFromMob(mob);
                    }
                    if (step != null)
                    {
                        break;
                    }
                }
            }
            return step;
        }

        public Step GetStepFromCamera(CameraFollow camera)
        {
            if (!CanDoStep())
            {
                return null;
            }
            Step step = null;
            if (GameControl.Instance.state == GameState.Story)
            {
                if (curStoryIndex < listStoryControl.Count)
                {
                    step = listStoryControl[curStoryIndex].GetStepFromCamera(camera);
                }
            }
            else
            {
                len = listStoryControl.Count;
                for (i = 0; i < len; i++)
                {
                    // Unlike GetStepFromMob, this does not check the list or its entries for null.
                    step = listStoryControl[i].GetStepFromCamera(camera);
                    if (step != null)
                    {
                        break;
                    }
                }
            }
            return step;
        }

        public List<Step> GetStepFromDialogue(DialogueControl dialogue, StepType type)
        {
            if (!CanDoStep())
            {
                return null;
            }
            // An empty list is returned when curStoryIndex is out of range. In the loop, the first
            // non-empty result wins; otherwise the last control's result is returned.
            List<Step> step = new List<Step>();
            if (GameControl.Instance.state == GameState.Story)
            {
                if (curStoryIndex < listStoryControl.Count)
                {
                    step = listStoryControl[curStoryIndex].GetStepFromDialogue(dialogue, type);
                }
            }
            else
            {
                len = listStoryControl.Count;
                for (i = 0; i < len; i++)
                {
                    step = listStoryControl[i].GetStepFromDialogue(dialogue, type);
                    if (step != null && step.Count > 0)
                    {
                        break;
                    }
                }
            }
            return step;
        }

        public void Clear()
        {
            curStoryIndex = 0;
            if (listStoryControl != null)
            {
                listStoryControl.Clear();
                // The list is set to null, not just emptied, so Init must run before the methods
                // that index it directly.
                listStoryControl = null;
            }
            dicAllMoveCount.Clear();
            dicPlayerMoveCount.Clear();
            dicStoryCircle.Clear();
            DicWithNextCount.Clear();
            StoryPreManager.Clear();
            finish = false;

        }

        public void TryFinishStory()
        {
            if (listStoryControl.Count > 0)
            {
                // Only the main control is asked to return to the normal state.
                listStoryControl[0].ChangeStateToNormal();
            }
        }
        public StoryControl GetMainStoryList()
        {
            // Both getters return null for a missing or empty list. A non-empty list is returned
            // as the same object, not as a copy.
            if (listStoryControl == null ||listStoryControl.Count == 0)
            {
                return null;
            }
            return listStoryControl[0];
        }

        public List<StoryControl> GetAllStoryList()
        {
            if (listStoryControl == null ||listStoryControl.Count == 0)
            {
                return null;
            }
            return listStoryControl;
        }

        public Step Make_Mob_ShowBubbleDialog(string mobid,string content,string heroPosition,bool nextSame,string unitTag)
        {
            Step step = new Step();
            step.Type = StepType.Mob_ShowBubbleDialog;
            // The step reads ListData by position: mob id at 0, content at 1, unit tag at 4, hero
            // position at 7 and the next-same flag at 8, written as "1" for true and "0" for
            // false. The other slots hold fixed values.
            step.ListData = new List<string>()
            {
                mobid,
                content,
                "0",
                "28",
                unitTag,
                "0",
                "1",
                heroPosition,
                !nextSame ? "0" : "1"
            };
            return step;
        }

        public Step Make_Dialogue_ShowDialog(string content, string headPos, string color, string imgId,string moveOutWhenTalkFinish)
        {
            Step step = new Step(); 
            step.Type = StepType.Dialogue_ShowBigDialog;
            // Positional data for a big dialog: content, head position, color and image id at 0–3,
            // the move-out flag at 7 and a fixed "0.5" at 8.
            step.ListData = new List<string>()
            {
               content,
               headPos,
                color,
                imgId,
                "0",
                "0",
                "0",
                moveOutWhenTalkFinish,
                "0.5"
            };
            return step;
        }
    }
}

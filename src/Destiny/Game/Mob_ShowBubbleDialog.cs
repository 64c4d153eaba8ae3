/*
 * Shows bubble dialogs with a text ID over chosen units. Targets are picked in this order: a hero
 * by its 1-based position when lifeId is positive, else items with a matching tag when mobID is 0,
 * else mobs by ID, else units by tag. Each bubble is registered with the skip control. With
 * clickNext, the story and step index are handed to the bubble and the step stays open; otherwise
 * it finishes at once.
 */
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
	class Mob_ShowBubbleDialog
	{
		public static void Do(StoryControl story)
		{
			var list = story.curStep.ListData;
			var mobID = LinqHelper.GetInt(list, 0);
			var mobTag = LinqHelper.GetString(list, 1, string.Empty);
			//文本内容的ID
			var text = LinqHelper.GetInt(list, 2);
			var toplimit = LinqHelper.GetInt(list, 3, 30);//30是默认值
			var itemTag = LinqHelper.GetString(list, 4, string.Empty);
			var interval = LinqHelper.GetFloat(list, 5, 2);//2是默认值
			var clickNext = LinqHelper.GetBool(list, 6, false);
			var lifeId = LinqHelper.GetInt(list, 7, 0);
			var sameNext = LinqHelper.GetBool(list, 8, false);
			
			List<BaseController> listBase = new List<BaseController>();
			if (lifeId > 0)
			{
				//获取指定的玩家列表（其实只会出现一个玩家，只是如果玩家死掉了，那么不继续进行）
				var controllers = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero);
				controllers.ForEach(a =>
				{
					listBase.Add(a);
				});
				var count = listBase.Count;
				// Walking backwards keeps indexes valid during RemoveAt, and only the hero at
				// position lifeId survives; for example, lifeId 2 keeps the second hero.
				for (var i = count - 1; i >= 0; i--)
				{
					if ((listBase[i] == null) ||
						(lifeId != (i + 1)))
					{
						listBase.RemoveAt(i);
					}
				}
				if (listBase == null || listBase.Count == 0)
				{
					story.StepFinish(story.curIndex);
					return;
				}
			}
			else
			{	
				// The item branch needs mobID 0 and a tag. The tag is matched against
				// ItemInterfaceController.ItemTag, and other controller types are dropped.
				if (mobID == 0 && itemTag != string.Empty)
				{
					//指定道具显示气泡对话
					var controllers = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Item);
					controllers.ForEach(a => 
					{
						listBase.Add(a);	
					});
					if (listBase != null)
					{
						var count = listBase.Count;
						for (var i = count - 1; i >= 0; i--)
						{
							if (listBase[i] == null)
							{
								listBase.RemoveAt(i);
							}
							else
							{
								var item = listBase[i] as ItemInterfaceController;
								if (item != null)
								{
									if (item.ItemTag != itemTag)
									{
										listBase.RemoveAt(i);
										continue;
									}
								}
								else
								{
									listBase.RemoveAt(i);
								}
							}
						}
					}

					// Only the first remaining entry is checked for being active; an empty or
					// inactive result finishes the step with no bubble.
					if (listBase == null || listBase.Count == 0 || listBase[0] == null || !listBase[0].gameObject.activeSelf)
					{
						story.StepFinish(story.curIndex);
						return;
					}
				}
				else if (itemTag == string.Empty)
				{
					//指定怪物显示气泡对话
					//优先使用MobID找到怪物				
					var controllers = UnitContainer.Instance.GetControllerByMobID(mobID);
					// This lookup uses mobID alone, with the same check on the first entry.
					if (controllers == null || controllers.Count == 0 || controllers[0] == null || !controllers[0].gameObject.activeSelf)
					{
						story.StepFinish(story.curIndex);
						return;
					}
					else
					{
						listBase = new List<BaseController>();
						controllers.ForEach(a =>
						{
							if (a != null)
							{
								listBase.Add(a);
							}
						});
					}
				}
				else
				{
					//通过Tag去寻找怪物
					var controllers = UnitContainer.Instance.GetControllerByTag(itemTag);
					// When both a mob ID and a tag are set, units are found by the tag and mobID
					// is ignored.
					if (controllers == null || controllers.Count == 0 || controllers[0] == null || !controllers[0].gameObject.activeSelf)
					{
						story.StepFinish(story.curIndex);
						return;
					}
					else
					{
						listBase = new List<BaseController>();
						controllers.ForEach(a =>
						{
							if (a != null)
							{
								listBase.Add(a);
							}
						});
					}
				}
			}
			if (listBase != null)
			{
				var count = listBase.Count;
				for (var i = 0; i < count; i++)
				{
					// The bubble is placed at the unit's current position, and mobTag is passed to
					// the factory as is; toplimit defaults to 30.
					var t = DialogueFactory.CreateDialogue(DialogType.Bubble, listBase[i], mobTag, text, listBase[i].transform.position, toplimit, false);
					var noticeController = t.GetComponent<BubbleDialogueControl>();
					noticeController.ShowTime = interval;
					noticeController.SetNeedClick(clickNext);
					noticeController.SameNext = sameNext;
					StorySkipControl.Instance.AddDestroyGameObject(noticeController.gameObject);
					// With clickNext, the bubble keeps the story and step index, and this method
					// leaves the step open.
					if (clickNext)
					{
						noticeController.Story = story;
						noticeController.StoryCurIndex = story.curIndex;
					}
				}

				// Without clickNext, the step finishes here however many bubbles were shown.
				if (!clickNext)
				{	//直接完成当前节点
					story.StepFinish(story.curIndex);
				}
				else if (listBase == null || listBase.Count == 0)
				{
					//需要点击，但没有显示对话，那么直接完成当前节点
					story.StepFinish(story.curIndex);
				}
			}
		}
	}
}

/*
 * Holds the explore rules attached to an NPC and checks them for a given explore type. SetExplore
 * adds each rule that has a source, and keeps any extra parameters keyed by explore id.
 * CheckExplore passes both collections to ExploreManager.
 */
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
    public class NPCExploreController : DoNothingController
    {
        protected List<ExploreSource> listExplore;
        //有该id，代表满足explore触发条件；index 代表当前mob处于的state（如：任务已完成、接受任务……）;
        protected Dictionary<int, List<string>> dictExploreIDToParams;

        public override void Reset()
        {
            base.Reset();
            listExplore = new List<ExploreSource>();
            dictExploreIDToParams = new Dictionary<int, List<string>>();
        }

        /// <summary>
        /// Unknown ids are skipped. An id is added to the dictionary only when it has parameters,
        /// and adding the same id twice throws.
        /// </summary>
        public virtual void SetExplore(int exploreID, params string[] param)
        {
            ExploreSource explore = SourceCache<ExploreSource>.GetSource(exploreID);
            if (explore != null)
            {
                this.listExplore.Add(explore);
                if (param != null)
                {
                    List<string> list = new List<string>();
                    for (int i = 0, max = param.Length; i < max; i++)
                    {
                        list.Add(param[i]);
                    }
                    if (list.Count > 0)
                    {
                        this.dictExploreIDToParams.Add(exploreID, list);
                    }
                }
            }
        }

        protected bool CheckExplore(ExploreType type)
        {
            return ExploreManager.ProcessExplore(listExplore,true, type, false, dictExploreIDToParams);
        }
    }
}

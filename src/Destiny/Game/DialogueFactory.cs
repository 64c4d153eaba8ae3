/*
 * Creates in-battle speech bubbles and expression popups under the UI. CreateDialogue dispatches
 * on the dialog type and hands bubbles to CreateBubble. CreateBubble picks a prefab from the
 * expression code plus a size class computed from text length and font size. A static dictionary
 * tracks one bubble per speaking controller, so a later line from the same controller reuses that
 * bubble. lastBubble and lastBaseBubble remember the most recently filled bubble, which is
 * force-destroyed when a new bubble object has to be made. OnDispose tears down all tracked
 * bubbles and resets that shared state.
 */
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;
namespace Destiny.Game
{
    public class DialogueFactory
    {
        /// <summary>
        /// Maps each speaking controller to its bubble transform. Entries whose transform was
        /// destroyed compare equal to null in Unity and are pruned on the next CreateDialogue for
        /// that controller.
        /// </summary>
        private static Dictionary<BaseController, Transform> dicBubble = new Dictionary<BaseController, Transform>();

        /// <summary>
        /// For bubbles, paraInt is the expression code and paraFloat is the font size, truncated to
        /// int. For expression popups, paraInt selects the prefab and paraFloat is passed to
        /// SetData. pos and paraBool are not read. Returns null for the effect-word type and for
        /// any unlisted type.
        /// </summary>
        public static Transform CreateDialogue(int type,BaseController baseController,string content, int paraInt, Vector3 pos, float paraFloat = 0, bool paraBool = false)
        {
            // Drops a stale entry whose bubble was destroyed elsewhere, so CreateBubble builds a
            // fresh bubble instead of reusing a dead transform.
            if(baseController != null && dicBubble.ContainsKey(baseController) && dicBubble[baseController]==null)
                dicBubble.Remove(baseController);

            Transform tranBubble = null;
            switch (type)
            {
                case DialogType.Bubble:
                    tranBubble = DialogueFactory.CreateBubble(baseController, content, paraInt, (int)paraFloat);
                    if (tranBubble != null && baseController!=null && !dicBubble.ContainsKey(baseController))
                    {
                        dicBubble.Add(baseController, tranBubble);
                    }
                    break;
                case DialogType.EffectWord:
                    break;
                case DialogType.Expression:
                    // Expression code 3 is mapped to 4, so it loads the BubbleItem4 prefab and
                    // SetData also receives 4.
                    if (paraInt == 3)
                    {
                        paraInt = 4;
                    }
                    string path = "Battle/Common/UI/BubbleExpression/BubbleItem" + paraInt;
                    GameObject go = AssetFactory.GetGameObjectFromCache(path);
                    Transform tran = (GameObject.Instantiate(go) as GameObject).transform;
                    tran.parent = UIContainer.Instance.UIRoot.transform;
                    tran.localScale = Vector3.one;
                    tran.GetComponent<BubbleExpressionControl>().SetData(baseController as MobController, paraInt, paraFloat);
                    
                    tranBubble = tran;
                    break;
            }
            return tranBubble;
        }
        #region OnDispose
        /// <summary>
        /// Destroys every tracked bubble immediately and clears the dictionary and last-bubble
        /// references, so the next bubble starts from an empty state.
        /// </summary>
        public static void OnDispose()
        {
            foreach (KeyValuePair<BaseController, Transform> vPair in dicBubble)
            {
                if (vPair.Value != null)
                    GameObject.DestroyImmediate(vPair.Value.gameObject);
            }
            dicBubble.Clear();
            lastBubble = null;
            lastBaseBubble = null;
        }
        #endregion

        /// <summary>
        /// The bubble most recently filled by CreateBubble and the controller it belongs to. They
        /// are used to remove that bubble when another controller needs a new one.
        /// </summary>
        private static BubbleDialogueControl lastBubble = null;
        private static BaseController lastBaseBubble = null;
        /// <summary>
        /// baseController must not be null, because it is used as a dictionary key and its
        /// transform is handed to the bubble. Expression 0 uses one fixed prefab. Other expressions
        /// append a Small, Medium or Large suffix to an expression-specific prefab.
        /// </summary>
        private static Transform CreateBubble(BaseController baseController, string content, int expression, int fontSize)
        {
            string path = string.Empty;
            int contentLen = 0;
            int contentHeight = 0;
            int widthLevel = 0;
            int heightLevel = 0;
            string sizeType = string.Empty;
            if (expression == 0)
            {
                path = "Battle/Common/UI/BubbleChangtai";
            }
            else{
                // Text wraps at five characters per row; up to five characters is a single row of
                // height fontSize. Example: 12 characters at font size 20 gives ceil(12/5)=3 rows,
                // height 3*20+3*2=66 and width 5*20=100. Both values land in level 1, so the
                // Medium prefab is used.
                contentLen = content.Length;
                contentHeight = 0;
                if (contentLen > 5)
                {
                    int height = Mathf.CeilToInt(contentLen / 5.0f);
                    contentHeight = height * fontSize + height * 2;
                    contentLen = 5;
                }
                else
                {
                    contentHeight = fontSize;
                }
                int width = fontSize * contentLen;
                widthLevel = 0;
                if (width <= 90)
                {
                    widthLevel = 0;
                }
                else if (90 < width && width <= 140)
                {
                    widthLevel = 1;
                }
                else
                {
                    widthLevel = 2;
                }
                heightLevel = 0;
                if (contentHeight <= 60)
                {
                    heightLevel = 0;
                }
                else if (60 < contentHeight && contentHeight <= 90)
                {
                    heightLevel = 1;
                }
                else
                {
                    heightLevel = 2;
                }

                // The larger of the two levels wins, so a narrow but tall bubble still gets the
                // bigger prefab.
                int sizeLevel = Mathf.Max(widthLevel, heightLevel);
                sizeType = string.Empty;
                switch (sizeLevel)
                {
                    case 0:
                        sizeType = "Small";
                        break;
                    case 1:
                        sizeType = "Medium";
                        break;
                    case 2:
                        sizeType = "Large";
                        break;
                    default:
                        break;
                }

                switch (expression)
                {
                    case 1:
                        path = "Battle/Common/UI/BubbleJilie";
                        break;
                    case 2:
                        path = "Battle/Common/UI/BubbleJianding";
                        break;
                    case 3:
                        path = "Battle/Common/UI/BubbleXinli";
                        break;
                    case 4:
                        path = "Battle/Common/UI/BubbleKeai";
                        break;
                    default:
                        break;
                }
                // An expression outside 1 to 4 leaves the base path empty, so only the size suffix
                // remains.
                path += sizeType;
            }

            Transform popUpTran=null;
            // An existing bubble for this controller is reused and only its content is replaced.
            // The prefab chosen above is then ignored, even if the size class changed.
            if (dicBubble.ContainsKey(baseController))
            {
                popUpTran=dicBubble[baseController];
            }
            else
            {
                // Before a new bubble object is created, the previous bubble is force-destroyed
                // and its dictionary entry removed, so its controller gets a fresh bubble on its
                // next line.
                if(lastBubble!=null){
                    lastBubble.ForceDestroy();
                    lastBubble = null;
                    if(lastBaseBubble!=null && dicBubble.ContainsKey(lastBaseBubble)){
                        dicBubble.Remove(lastBaseBubble);
                    }
                    lastBaseBubble = null;
                }
                GameObject go = AssetFactory.GetGameObjectFromCache(path);
                popUpTran = (GameObject.Instantiate(go) as GameObject).transform;
                popUpTran.parent = UIContainer.Instance.UIBubbleContainer;
            }

            popUpTran.localScale = Vector3.one;
            BubbleDialogueControl dialogueCom = popUpTran.GetComponent<BubbleDialogueControl>();
            dialogueCom.SetData(baseController.transform, content, fontSize, expression);
            // The bubble object is added to StorySkipControl's list of objects to destroy.
            StorySkipControl.Instance.AddDestroyGameObject(dialogueCom.gameObject);
            lastBubble = dialogueCom;
            lastBaseBubble = baseController;
            return popUpTran;
        }
    }
}

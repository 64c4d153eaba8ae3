/*
 * Pool entry for battle unit models, storing the created GameObject and an optional extra Unity
 * object in inherited fields.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 缓存的模型
    /// </summary>
    public class ModelObject :BaseResourceObject
    {
        public ModelObject()
        {

        }

        public ModelObject(GameObject go, UnityEngine.Object obj = null)
        {
            GoRes = go;
            ObjRes = obj;
        }
    }
}

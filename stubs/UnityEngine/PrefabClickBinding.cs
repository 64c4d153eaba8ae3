// Stands in for a prefab's button binding to a public handler of its script (Prefabs.txt's "Field>Method").
namespace UnityEngine
{
    internal class PrefabClickBinding : MonoBehaviour
    {
        internal MonoBehaviour target;
        internal string handler;

        // A click on this object calls the handler, with this object where it takes one.
        void OnClick()
        {
            EngineHost.CallMethod(target, handler, gameObject);
        }
    }
}

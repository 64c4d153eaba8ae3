/*
 * ToJSON returns a plain object; its shape is left to each implementer.
 */
using UnityEngine;

namespace Destiny.Framework
{
    public interface IJSON
    {
        object ToJSON();
    }
}

/*
 * Gives each implementer a readable and writable string key property.
 */
using UnityEngine;

namespace Destiny.Framework
{
    public interface IEncryptData
    {
        string EncryptKey { get; set; }
    }
}

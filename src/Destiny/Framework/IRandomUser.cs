/*
 * Holds a System.Random and an InitializeRandom method that sets it up.
 */
using System;
using UnityEngine;

namespace Destiny.Framework
{
    public interface IRandomUser
    {
        /// <summary>
        /// The full name is required because UnityEngine.Random is also in scope.
        /// </summary>
        System.Random Random { get; set; }

        void InitializeRandom();
    }
}

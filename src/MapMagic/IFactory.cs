/*
 * Declares the construct and deconstruct hooks that a factory implements.
 */
using UnityEngine;
using Den.Tools.Tasks;

namespace MapMagic
{
    public interface IFactory
    {
        void OnConstruct();
        void OnDeconstruct();
    }
}

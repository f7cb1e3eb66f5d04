/*
 * Defines what a chunk must provide: a grid coordinate, a hash, a pinned flag, and callbacks for
 * create, move and remove.
 */
using UnityEngine;
using Den.Tools.Tasks;

namespace MapMagic
{
    public interface IChunk
    {
        Coord coord { get; set; }
        int hash { get; set; }
        bool pinned { get; set; }      
        void OnCreate(object parent=null);
        void OnMove(Coord oldCoord, Coord newCoord);
        void OnRemove();
    }
}

using System.Collections.Generic;
using UnityEngine;
using Den.Tools.Tasks;


namespace MapMagic
{
    public interface IMapMagic
    {
        void ClearResults();
        void ClearResults(Generator gen); //tag - generator to clear (clears generator cache)
        void ClearResults(Generator[] gens);
        void Generate(bool force = false); //tag - changes were made to graph, generate right away (shows slow dialog)

        bool IsWorking { get; }

        bool IsGeneratorReady(Generator gen);
        Chunk.Results ClosestResults(Vector3 camPos);
        IEnumerable<Chunk.Results> Results(); //all the results. enumerable. tag - enumerates all the results
        IEnumerable<Transform> Transforms();

        GameObject gameObject { get; }
    }
}

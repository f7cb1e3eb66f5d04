// Stand-in for MapMagic and its Den.Tools library: the empty types and namespaces that src/MapMagic's interfaces name.
namespace Den.Tools { internal class Namespace { } }
namespace Den.Tools.GUI { internal class Namespace { } }
namespace Den.Tools.Tasks { internal class Namespace { } }

namespace MapMagic
{
    public class Coord { }
    public class Generator { }
    public class Chunk
    {
        public class Results { }
    }
}
